/*
 * Holds one folder node for a tree: its id, name, parent id and the database row it came from,
 * plus sorted lists for child folders and documents. The row constructor reads ItemId, FolderName
 * and ParentFolderId, turning a database null parent into -1. The id constructor builds a row-less
 * folder named "rootFolder" whose parent is also -1. FolderSortKey starts equal to the name and is
 * the only member with a setter.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal
{
    public class Folder
    {
        private int folderId;
        private DataRow folderData;
        /// <summary>
        /// Both lists start empty and nothing in this class adds to them; callers fill them through
        /// the Folders and Documents getters.
        /// </summary>
        private SortedList folders;
        private SortedList documents;
        private int parentFolderId;
        private String folderName;
        private String folderSortKey;

        public Folder(DataRow row)
        {
            folderData = row;
            folderId = (int)row["ItemId"];
            folders = new SortedList();
            documents = new SortedList();
            folderName = (string)row["FolderName"];
            folderSortKey = folderName;

            if (row["ParentFolderId"] == System.DBNull.Value)
                parentFolderId = -1;
            else
                parentFolderId = (int)row["ParentFolderId"];

        }

        public Folder(int _folderId)
        {
            folderData = null;
            folderId = _folderId;
            folders = new SortedList();
            documents = new SortedList();
            parentFolderId = -1;
            folderName = "rootFolder";
            folderSortKey = folderName;
        }

        public String FolderName
        {
            get { return folderName; }
        }

        public int FolderId
        {
            get { return folderId; }
        }

        public int ParentFolderId
        {
            get { return parentFolderId; }
        }

        public DataRow FolderData
        {
            get { return folderData; }
        }

        public String FolderSortKey
        {
            get { return folderSortKey; }
            set { folderSortKey = value; }
        }

        public SortedList Folders
        {
            get { return folders; }
        }

        public SortedList Documents
        {
            get { return documents; }
        }

    }
}
