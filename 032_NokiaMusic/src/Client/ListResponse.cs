using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// A response carrying one page of a list, with the paging the service reported.
    /// </summary>
    public class ListResponse<T> : Response<List<T>>, IEnumerable<T>
    {
        public ListResponse(HttpStatusCode? statusCode, List<T> result, int? startIndex, int? itemsPerPage, int? totalResults, Guid? requestId, DateTime? serverUtcTime = null)
            : base(statusCode, result, requestId)
        {
            this.StartIndex = startIndex;
            this.ItemsPerPage = itemsPerPage;
            this.TotalResults = totalResults;
            this.ServerUtcTime = serverUtcTime;
        }

        public ListResponse(HttpStatusCode? statusCode, Exception error, string errorResponseBody, Guid? requestId, DateTime? serverUtcTime = null)
            : base(statusCode, error, errorResponseBody, requestId, serverUtcTime)
        {
        }

        public int? StartIndex { get; private set; }

        public int? ItemsPerPage { get; private set; }

        public int? TotalResults { get; private set; }

        /// <summary>
        /// Counts the items of this page; a failed response counts none.
        /// </summary>
        public int Count
        {
            get { return this.Result == null ? 0 : this.Result.Count; }
        }

        public T this[int index]
        {
            get { return this.Result[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return (this.Result ?? new List<T>()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
