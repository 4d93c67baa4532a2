// Stand-in for Windows.Storage.Search.QueryOptions (Windows Runtime).
using System.Collections.Generic;

namespace Windows.Storage.Search
{
    public sealed class QueryOptions
    {
        public QueryOptions()
        {
            this.FileTypeFilter = new List<string>();
        }

        public QueryOptions(CommonFileQuery query, IEnumerable<string> fileTypeFilter)
        {
            this.FileTypeFilter = new List<string>(fileTypeFilter ?? new string[0]);
            // Every common query but the default one searches the whole tree.
            this.FolderDepth = query == CommonFileQuery.DefaultQuery ? FolderDepth.Shallow : FolderDepth.Deep;
        }

        /// <summary>A folder query: the default one lists the folder's own items (shallow).</summary>
        public QueryOptions(CommonFolderQuery query)
            : this()
        {
            this.FolderDepth = query == CommonFolderQuery.DefaultQuery ? FolderDepth.Shallow : FolderDepth.Deep;
        }

        public IList<string> FileTypeFilter { get; private set; }

        public FolderDepth FolderDepth { get; set; }

        public IndexerOption IndexerOption { get; set; }

        public string UserSearchFilter { get; set; }
    }
}
