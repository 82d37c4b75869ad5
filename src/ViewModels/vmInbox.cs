using System.Collections.Generic;
using Xamarin.Forms;
using MivaRio.Models;

namespace MivaRio.ViewModels
{
    public class vmInbox : BaseViewModel
    {
        public List<mInbox> inbox { get; private set; }

        public vmInbox()
        {
            Title = "Inbox";
            // Assigns the property once here. The private setter means only GetInbox can replace
            // it.
            GetInbox();
        }


        public void GetInbox()
        {
           List<mInbox> bil = new List<mInbox>();

            // Replaces the list with a new empty one and raises no change notification, so a page
            // already bound keeps the old list.
            inbox = bil;
        }
      
    }
}
