/*
 * Holds a `mProgress` list that the caller assigns and a translated close caption for the progress
 * screen.
 */
using System.Collections.Generic;
using MivaRio.Models;

namespace MivaRio.ViewModels
{
    public class vmProgress : BaseViewModel
    {
        /// <summary>
        /// The public setter raises no change notification.
        /// </summary>
        public List<mProgress> progress { get; set; }

        public string labelClose { get; private set; } = App.Translate("Kembali");

        public vmProgress()
        {
            Title = App.Translate("Tindakan");
        }
    }
}
