using System;
using System.Collections.Generic;
using Xamarin.Forms;
using MivaRio.Models;

namespace MivaRio.ViewModels 
{ 
    public class vmAttachment : BaseViewModel
    {
        public String labelClose { get; private set; } = App.Translate("Tutup");

        /// <summary>
        /// Null until a caller assigns a list, because no default list is created here.
        /// </summary>
        public List<mAttachment> attachments { get; set; }
        public vmAttachment()
        {
            Title = App.Translate("Lampiran");
        }

    }
}
