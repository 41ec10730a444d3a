/*
 * A Silverlight page that shows nine status entries, each with a count and a selected flag.
 * MainPage creates one MyDataContext, sets it as the page's DataContext, and then changes entries
 * in place: a button redraws the counts and a slider moves the selection. DataEntry raises
 * PropertyChanged from its setters, so bound views refresh without the collection being replaced.
 * Three one-way converters turn an index, a Status or a count into a templated header, display
 * text or a green or red brush. Their Entries collection is a dependency property, so it can be
 * bound.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Created once per page; both handlers below change the entries inside it and never
        /// replace it.
        /// </summary>
        MyDataContext myDataContext = new MyDataContext();

        public MainPage()
        {
            InitializeComponent();
            // This is set after InitializeComponent, so page bindings resolve against
            // myDataContext.
            this.DataContext = myDataContext;
        }

       
        /// <summary>
        /// Gives every entry a new Count from 0 to 10, because the upper bound of Next is
        /// exclusive. The setter raises PropertyChanged only when the value differs, so an entry
        /// that draws its old count sends no update.
        /// </summary>
        private void ReGenerateButton_Click(object sender, RoutedEventArgs e)
        {
            // The seed is the current millisecond, a value from 0 to 999.
            Random r = new System.Random(DateTime.Now.Millisecond);
            foreach (DataEntry item in myDataContext.Entries)
            {
                item.Count = r.Next(0, 11);
            }
        }

        private void sliderDataEntryStatusFilter_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is used directly as an index into Entries, so the slider must stay
            // within 0 to Entries.Count - 1 or the indexer throws. The cast truncates, so 3.7
            // selects index 3. The entry at the previous value is deselected first, so the selection
            // follows the slider.
            this.myDataContext.Entries[(int)e.OldValue].IsDataEntrySelected = false;
            this.myDataContext.Entries[(int)e.NewValue].IsDataEntrySelected = true;
        }
    }

    /// <summary>
    /// Turns an index into a new element built from ItemTemplate, whose DataContext is the entry at
    /// that index, so the template's bindings show that entry. It derives from FrameworkElement so
    /// that Entries can be a bindable dependency property.
    /// </summary>
    public class TickConverter : FrameworkElement, IValueConverter
    {
        public static readonly DependencyProperty EntriesProperty =
            DependencyProperty.Register("Entries",  typeof(DataEntries),  typeof(TickConverter), null);

        public DataEntries Entries
        {
            get { return (DataEntries)GetValue(EntriesProperty); }
            set { SetValue(EntriesProperty, value); }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // System.Convert.ToInt32 rounds a double to the nearest integer, with ties to even, so
            // 2.5 gives 2 and 3.5 gives 4. The slider handler truncates instead. The result must
            // fall within 0 to Entries.Count - 1.
            int index = System.Convert.ToInt32(value);
            
            DataEntry item = Entries[index]; 

            // Each call loads a separate copy of the template, so two conversions never share one
            // element.
            FrameworkElement header = this.ItemTemplate.LoadContent() as FrameworkElement;
            
            header.DataContext = item;

            return header;
        }

        /// <summary>
        /// Conversion runs one way only; a two-way binding that writes back throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This is a plain field, not a dependency property, so it keeps whatever value was
        /// assigned and sends no change notification.
        /// </summary>
        private DataTemplate itemTemplate;
        public DataTemplate ItemTemplate
        {
            get { return itemTemplate; }
            set { itemTemplate = value; }
        }
    }


    /// <summary>
    /// Holds the one DataEntries collection, which fills itself with nine entries when constructed.
    /// </summary>
    public class MyDataContext
    {
        

        public MyDataContext()
        {
            this.Entries = new DataEntries();
        }

        private DataEntries entries;
        public DataEntries Entries
        {
            get { return entries; }
            set { entries = value; }
        }

    }

    /// <summary>
    /// Each setter compares the new value with the stored one first, so PropertyChanged fires only
    /// on a real change.
    /// </summary>
    public class DataEntry : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor writes the fields directly, so no event is raised, and
        /// IsDataEntrySelected starts false.
        /// </summary>
        public DataEntry(Status status, int count)
        {
            this.count = count;
            this.status = status;
        }

        private Status status; 
        public Status Status
        {
            get { return status; }
            set 
            { 
                if (this.status != value)
                {
                    this.status = value;
                    this.OnPropertyChanged("Status");
                }
            }
        }

        private int count;
        public int Count
        {
            get { return count; }
            set
            {
                if (this.count != value)
                {
                    this.count = value;
                    this.OnPropertyChanged("Count");
                }
            }
        }

        private bool isDataEntrySelected;
        public bool IsDataEntrySelected
        {
            get { return isDataEntrySelected; }
            set
            {
                if (this.isDataEntrySelected != value)
                {
                    this.isDataEntrySelected = value;
                    OnPropertyChanged("IsDataEntrySelected");
                }
            }
        }
     
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers first, because invoking an event that has no handlers would
        /// throw.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    
    }

    /// <summary>
    /// Adds one entry per Status member, nine in all, each with a random count from 0 to 10. The
    /// order of adding differs from the enum order, so a collection index is not the numeric Status
    /// value: index 1 holds AllTasks, whose value is 8. Adds and removes notify as an
    /// ObservableCollection does, while count and selection changes come from each entry's own
    /// events.
    /// </summary>
    public class DataEntries : System.Collections.ObjectModel.ObservableCollection<DataEntry>
    {
        public DataEntries()
        {
            this.random = new System.Random(DateTime.Now.Millisecond);

            this.Add(new DataEntry(Status.ActiveDataSessions, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.AllTasks, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.CanBeEdited, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.CancelledTasks, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.DataLocked, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.HasUnapprovedMissingData, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.PendingDataCollection, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.ReadyForDataEntry, this.random.Next(0, 11)));
            this.Add(new DataEntry(Status.ReadyForDoubleEntry, this.random.Next(0, 11)));
        }

        private System.Random random;
    }

    /// <summary>
    /// The member order fixes the numeric values 0 to 8.
    /// </summary>
    public enum Status
    {
        ActiveDataSessions,
        PendingDataCollection,
        CancelledTasks,
        ReadyForDataEntry,
        HasUnapprovedMissingData,
        CanBeEdited,
        ReadyForDoubleEntry,
        DataLocked,
        AllTasks,
    }

    /// <summary>
    /// Maps a Status to spaced display text for one-way bindings.
    /// </summary>
    public class DataEntryStatusConverter : FrameworkElement, IValueConverter
    {
        // Using a DependencyProperty as the backing store for Entries.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty EntriesProperty =
            DependencyProperty.Register("Entries", typeof(DataEntries), typeof(DataEntryStatusConverter), null);

        public DataEntries Entries
        {
            get { return (DataEntries)GetValue(EntriesProperty); }
            set { SetValue(EntriesProperty, value);  }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.GetStatusText((Status)value);
        }

        private string GetStatusText(Status status)
        {
            // Values outside the nine named members fall to the default branch.
            switch (status)
            {
                case Status.ActiveDataSessions:
                    return "Active Data Sessions";
                   
                case Status.PendingDataCollection:
                    return "Pending Data Collection";
                   
                case Status.CancelledTasks:
                     return "Cancelled Tasks";
                    
                case Status.ReadyForDataEntry:
                     return "Ready For Data Entry";
                
                case Status.HasUnapprovedMissingData:
                   return "Has Unapproved Missing Data";
               
                case Status.CanBeEdited:
                    return "Can Be Edited";
                 
                case Status.ReadyForDoubleEntry:
                    return "Ready For Double Entry";
                
                case Status.DataLocked:
                    return "Data Locked";
             
                case Status.AllTasks:
                    return "All Tasks";
              
                default:
                    return "";
                    
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Picks a brush from a count: green below 5 and red from 5 up. The input can be a slider-style
    /// index, an entry or the count itself.
    /// </summary>
    public class DataEntryForegroundConverter : FrameworkElement, IValueConverter
    {
        public static readonly DependencyProperty EntriesProperty =
            DependencyProperty.Register("Entries", typeof(DataEntries), typeof(DataEntryForegroundConverter), null);

        public DataEntries Entries
        {
            get { return (DataEntries)GetValue(EntriesProperty); }
            set { SetValue(EntriesProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result;

            // A double is read as an index, as a slider position would be. For example, 2.0 gives
            // index 2, the CanBeEdited entry; if its Count is 7, the result is red.
            if (value is double)
            {
                int index = System.Convert.ToInt32(value);

                result = Entries[index].Count;
            }
            else if (value is DataEntry)
            {
                // An entry gives its Count directly. An int is taken as the count itself, not as
                // an index.
                result = ((DataEntry)value).Count;
            }
            else if (value is int)
            {
                result = (int)value;
            }
            else
            {
                // Any other type, and also null, reaches this throw, because null matches none of
                // the checks above.
                throw new Exception("Unsupported type");
            }

            // The comparison is strict: a count of 4 gives green and a count of 5 gives red.
            return result < 5  ? new SolidColorBrush(Colors.Green) : new SolidColorBrush(Colors.Red);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
