/*
 * Checks that a new MyDataContext holds nine entries in a fixed Status order with counts from 0 to
 * 10, and that DataEntry raises PropertyChanged only when a value actually changes.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SilverlightApplication1.Tests
{
    public class DataEntryTests
    {
        [Fact]
        public void NewDataContextHoldsTheNineEntriesInTheirIndexOrder()
        {
            MyDataContext dataContext = new MyDataContext();

            // Comparing the projected Status array checks the entry count and their order
            // together, so an added, missing or reordered entry fails.
            Assert.Equal(
                new[]
                {
                    Status.ActiveDataSessions,
                    Status.AllTasks,
                    Status.CanBeEdited,
                    Status.CancelledTasks,
                    Status.DataLocked,
                    Status.HasUnapprovedMissingData,
                    Status.PendingDataCollection,
                    Status.ReadyForDataEntry,
                    Status.ReadyForDoubleEntry,
                },
                dataContext.Entries.Select(entry => entry.Status).ToArray());
            // InRange is inclusive, so counts of exactly 0 or 10 pass.
            Assert.All(dataContext.Entries, entry => Assert.InRange(entry.Count, 0, 10));
        }

        [Fact]
        public void ChangesRaisePropertyChangedOnceAndSameValuesDoNot()
        {
            DataEntry entry = new DataEntry(Status.AllTasks, 3);
            List<string> raised = new List<string>();
            entry.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            // Each property is set to a new value and then to that same value again, so only the
            // first write of each pair should notify.
            entry.Count = 7;
            entry.Count = 7;
            entry.Status = Status.DataLocked;
            entry.Status = Status.DataLocked;
            entry.IsDataEntrySelected = true;
            entry.IsDataEntrySelected = true;

            // Count going from 3 to 7 produces exactly one "Count" name.
            Assert.Equal(new[] { "Count", "Status", "IsDataEntrySelected" }, raised);
            Assert.Equal(7, entry.Count);
        }
    }
}
