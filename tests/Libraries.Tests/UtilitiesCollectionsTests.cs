using System.Collections.Generic;
using Nokia.Utilities.Collections;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>041: the virtualised lists that page search results and favourites into the UI.</summary>
    public class UtilitiesCollectionsTests
    {
        /// <summary>Answers each page at once from a source of "item N" strings, or fails the pages it is told to.</summary>
        private sealed class NumberList : VirtualisedListSource<string>
        {
            private readonly int total;

            public NumberList(int total, int? limit)
                : base(10, limit)
            {
                this.total = total;
            }

            public readonly List<int> Fetched = new List<int>();

            public readonly List<bool> RetryAnswers = new List<bool>();

            public HashSet<int> Failing { get; } = new HashSet<int>();

            protected override void FetchPage(int pageNumber)
            {
                Fetched.Add(pageNumber);
                if (Failing.Contains(pageNumber))
                {
                    var retry = PageRequestCompleted(pageNumber, false);
                    RetryAnswers.Add(retry);
                    if (retry)
                    {
                        FetchPage(pageNumber);
                    }

                    return;
                }

                if (pageNumber == 0)
                {
                    InitialiseContainer(total);
                }

                PageRequestCompleted(pageNumber, true);
                for (var i = pageNumber * PageSize; i < (pageNumber + 1) * PageSize && i < total; i++)
                {
                    UpdateWithRealItem(i, "item " + i);
                }
            }
        }

        [Fact]
        public void ListIsSizedByTheFirstPageAndFetchesOtherPagesWhenRead()
        {
            var list = new NumberList(95, 50);
            var resets = 0;
            list.CollectionChanged += (s, e) => resets++;

            list.Initialise();

            Assert.Equal(50, list.Count);
            Assert.Equal(5, list.Pages);
            Assert.Equal("item 9", list[9].Item);
            Assert.Equal("item 31", list[31].Item);
            Assert.Equal("item 35", list[35].Item);
            Assert.Equal(new[] { 0, 3 }, list.Fetched);
            Assert.Equal(20, list.GetFetchedItems().Count);
            Assert.True(resets > 0);

            list.FreeMemory();
            Assert.Empty(list.GetFetchedItems());
            Assert.Equal("item 12", list[12].Item);
            Assert.Equal(new[] { 0, 3, 1 }, list.Fetched);
        }

        [Fact]
        public void FailedPageIsRetriedOnceThenReportedAndAskedForAgainLater()
        {
            var list = new NumberList(40, null);
            list.Initialise();
            list.Failing.Add(2);

            Assert.Null(list[25].Item);
            Assert.Equal(new[] { true, false }, list.RetryAnswers);

            list.Failing.Clear();
            Assert.Equal("item 25", list[25].Item);
            Assert.Equal(new[] { 0, 2, 2, 2 }, list.Fetched);
        }
    }
}
