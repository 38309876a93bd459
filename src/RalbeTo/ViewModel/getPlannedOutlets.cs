/*
 * Two bindable row types describe a planned customer visit: colour, customer id and name,
 * sequence, address, scheduled time and owner name, all stored as given. Every property setter
 * first stores the new value in its backing field and then calls OnPropertyChanged with the
 * property's name, so a bound view reads the updated value. The event fires on every assignment,
 * even when the value is unchanged. The two classes have identical members and behaviour.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// Instances carry no logic beyond storage and change notification, so all values come from
    /// whoever fills them.
    /// </summary>
    public class getPlannedOutlets : INotifyPropertyChanged
    {
        Color Bkcolor;
        public Color BackColor
        {
            get { return Bkcolor; }
            set
            {

                Bkcolor = value;
                // The string passed must equal the property name exactly, or listeners bound to
                // BackColor will not refresh.
                OnPropertyChanged("BackColor");
            }

        }

        string CId;
        public string CustomerId
        {
            get { return CId; }
            set
            {

                CId = value;
                OnPropertyChanged("CustomerId");
            }

        }

        string CName;
        /// <summary>
        /// The notification uses this exact spelling, so binding paths must say CutomerName to
        /// receive updates.
        /// </summary>
        public string CutomerName
        {
            get { return CName; }
            set
            {

                CName = value;
                OnPropertyChanged("CutomerName");
            }

        }

        string Sequence;
        public string sequence
        {
            get { return Sequence; }
            set
            {

                Sequence = value;
                // Property names are case-sensitive in notifications, so bindings must use the
                // lowercase sequence.
                OnPropertyChanged("sequence");
            }

        }

        string address;
        public string Address
        {
            get { return address; }
            set
            {

                address = value;
                OnPropertyChanged("Address");
            }

        }

        string STime;
        public string VisitScheduleTime
        {
            get { return STime; }
            set
            {
                STime = value;
                // The time is kept as plain text with no parsing or validation, so any string,
                // including null, is accepted.
                OnPropertyChanged("VisitScheduleTime");
            }

        }

        string OName;
        public string OwnerName
        {
            get { return OName; }
            set
            {

                OName = value;
                OnPropertyChanged("OwnerName");
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers PropertyChanged is null, and the check skips raising the event
        /// instead of throwing.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

    }

    /// <summary>
    /// Same members as getPlannedOutlets but not related by inheritance, so an instance of one
    /// cannot be used where the other type is expected.
    /// </summary>
    public class getPlannedOutletsR : INotifyPropertyChanged
    {
        Color Bkcolor;
        public Color BackColor
        {
            get { return Bkcolor; }
            set
            {

                Bkcolor = value;
                OnPropertyChanged("BackColor");
            }

        }

        string CId;
        public string CustomerId
        {
            get { return CId; }
            set
            {

                CId = value;
                OnPropertyChanged("CustomerId");
            }

        }

        string CName;
        public string CutomerName
        {
            get { return CName; }
            set
            {

                CName = value;
                OnPropertyChanged("CutomerName");
            }

        }

        string Sequence;
        public string sequence
        {
            get { return Sequence; }
            set
            {

                Sequence = value;
                OnPropertyChanged("sequence");
            }

        }

        string address;
        public string Address
        {
            get { return address; }
            set
            {

                address = value;
                OnPropertyChanged("Address");
            }

        }

        string STime;
        public string VisitScheduleTime
        {
            get { return STime; }
            set
            {
                STime = value;
                OnPropertyChanged("VisitScheduleTime");
            }

        }

        string OName;
        public string OwnerName
        {
            get { return OName; }
            set
            {

                OName = value;
                OnPropertyChanged("OwnerName");
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Works the same as getPlannedOutlets.OnPropertyChanged; each instance raises only its own
        /// event.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

    }

}
