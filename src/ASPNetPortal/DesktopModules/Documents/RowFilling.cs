using System;
using SearchArea = ASPNetPortal.DocumentDB.SearchArea;
using Ixleria.Torlafen.Contacts.Support;

namespace ASPNetPortal.DesktopModules.Documents
{
    /// <summary>
    /// Represents information used to select documents to be displayed.
    /// </summary>
    [Serializable]
    public class RowFilling
    {
        /// <summary>
        /// All fields are readonly and set only in the constructor, so a filter kept in session
        /// state cannot change after it was built; to change the criteria, create a new instance.
        /// </summary>
        private readonly string _searchedText;
        private readonly SearchArea _location;
        private readonly string _contactName;
        private readonly string _projectName;
        private readonly string _author;
        /// <summary>
        /// Dates use NullableDateTime so that an empty value can mean "no bound" on that side of
        /// the range; each range may be open at either end.
        /// </summary>
        private readonly NullableDateTime _createdAfter;
        private readonly NullableDateTime _createdBefore;
        private readonly NullableDateTime _modifiedAfter;
        private readonly NullableDateTime _modifiedBefore;
        private readonly string _user;
        /// <summary>
        /// Document type is an int rather than a nullable value, so a negative number stands for
        /// "any type"; zero is a real type and still filters.
        /// </summary>
        private readonly int _type;

        /// <summary>
        /// Searched text, which should be contained within documents to be selected.
        /// Empty or null value represents that the parameter is not important.
        /// </summary>
        public string SearchedText
        {
            get { return _searchedText; }
        }

        /// <summary>
        /// Selects which part of a document SearchedText is matched against; unlike the other
        /// criteria it has no "not important" value of its own here, so callers must always pass
        /// one.
        /// </summary>
        public SearchArea Location
        {
            get { return _location; }
        }

        /// <summary>
        /// Client name, which can be associated with selected documents.
        /// Empty or null value represents that the parameter is not important.
        /// </summary>
        public string ContactName
        {
            get { return _contactName; }
        }

        /// <summary>
        /// Project name, which can be associated with selected documents.
        /// Empty or null value represents that the parameter is not important.
        /// </summary>
        public string ProjectName
        {
            get { return _projectName; }
        }

        /// <summary>
        /// Author's name of the documents to be selected.
        /// Empty or null value represents that the parameter is not important.
        /// </summary>
        public string Author
        {
            get { return _author; }
        }

        /// <summary>
        /// Creation date of documents to be selected.
        /// Empty value represents that the parameter is not important.
        /// </summary>
        public NullableDateTime CreatedAfter
        {
            get { return _createdAfter; }
        }

        /// <summary>
        /// Creation date of documents to be selected.
        /// Empty value represents that the parameter is not important.
        /// </summary>
        public NullableDateTime CreatedBefore
        {
            get { return _createdBefore; }
        }

        /// <summary>
        /// Last modified date of documents to be selected.
        /// Empty value represents that the parameter is not important.
        /// </summary>
        public NullableDateTime ModifiedAfter
        {
            get { return _modifiedAfter; }
        }

        /// <summary>
        /// Last modified date of documents to be selected.
        /// Empty value represents that the parameter is not important.
        /// </summary>
        public NullableDateTime ModifiedBefore
        {
            get { return _modifiedBefore; }
        }

        /// <summary>
        /// User to be associated with the selected documents.
        /// Empty or null value represents that the parameter is not important.
        /// </summary>
        public string User
        {
            get { return _user; }
        }

        /// <summary>
        /// Type of the document to be chosen.
        /// Negative value represents that the parameter is not important.
        /// </summary>
        public int Type
        {
            // Negative means "not important"; see the field comment above.
            get { return _type; }
        }

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public RowFilling(string searchedText, SearchArea location, string contactName, string projectName,
                          string author, NullableDateTime createdAfter, NullableDateTime createdBefore,
                          NullableDateTime modifiedAfter, NullableDateTime modifiedBefore, string user, int type)
        {
            // Values are stored exactly as given: nulls, empty strings and reversed date ranges
            // (after later than before) are not checked or normalized here, so consumers must
            // treat null and empty alike as "not important".
            _searchedText = searchedText;
            _location = location;
            _contactName = contactName;
            _projectName = projectName;
            _author = author;
            _createdAfter = createdAfter;
            _createdBefore = createdBefore;
            _modifiedAfter = modifiedAfter;
            _modifiedBefore = modifiedBefore;
            _user = user;
            _type = type;
        }
    }
}
