using System.Data;
using System.Diagnostics;

using ASPNetPortal.Components.Campaigns.DataLayer;

namespace ASPNetPortal.Components.Campaigns.Services
{	
	/// <summary>
	/// Static pass-through over RegionDataServices that returns raw DataTables rather than
	/// entities. Unlike the other service classes, its trace calls carry no category.
	/// </summary>
	public class RegionServices
	{
        #region GetRegionName

        /// <summary>
        /// Returns whatever the data layer gives for id_Region. No handling of an unknown id is
        /// done here.
        /// </summary>
        public static string GetRegionNameByID(int id_Region)
        {
            return RegionDataServices.GetRegionNameByID(id_Region);
        }

        #endregion		
        #region ListUnselectedAndSelectedRegionDistricts

        /// <summary>
        /// Retrieves a list of all the Users from the database 
        /// </summary>
		
        public static DataTable ListUnselectedAndSelectedRegionUsers(int id_Region)
        {
            Trace.Write("Processing the ListUnselectedAndSelectedRegionUsers() service.");

            // retrieves Users from the data source using the data services
            DataTable table = RegionDataServices.ListUnselectedAndSelectedRegionUsers(id_Region);

            // return the collection of Users
            return table;
        }

		/// <summary>
		/// id_Region is passed through unchanged. The contents of the returned table are decided
		/// entirely by the data layer.
		/// </summary>
		public static DataTable ListUnselectedAndSelectedRegionDistricts(int id_Region)
        {
            Trace.Write("Processing the ListUnselectedAndSelectedRegionDistricts() service.");

            // retrieves District from the data source using the data services
            DataTable table = RegionDataServices.ListUnselectedAndSelectedRegionDistricts(id_Region);

            // return the collection of district
            return table;
        }
		#endregion

        #region ListRegionUsers

        public static DataTable ListRegionUsers(int id_Region)
        {
            Trace.Write("Processing the ListRegionUsers() service.");

            // retrieves the Users from a region from the data source using the data services
            DataTable table = RegionDataServices.ListRegionUsers(id_Region);

            // return the collection of Users
            return table;
        }

        public static DataTable ListRegionDistricts(int id_Region)
        {
            Trace.Write("Processing the ListRegionDistricts() service.");

            // retrieves the districts from a region from the data source using the data services
            DataTable table = RegionDataServices.ListRegionDistricts(id_Region);

            // return the collection of districts
            return table;
        }
        #endregion

        #region ListAllRegions

        /// <summary>
        /// Retrieves a list of all the regions from the database 
        /// </summary>
        public static DataTable ListAllRegions()
        {
            Trace.Write("Processing the ListAllRegions() service.");

            // retrieves Region from the data source using the data services
            DataTable table = RegionDataServices.ListAllRegions();

            // return the collection of regions
            return table;
        }

        #endregion

        #region ListAllDistricts

        /// <summary>
        /// Retrieves a list of all the districts from the database 
        /// </summary>
        public static DataTable ListAllDistricts()
        {
            Trace.Write("Processing the ListAllDistricts() service.");

            // retrieves districts from the data source using the data services
            DataTable table = RegionDataServices.ListAllDistricts();

            // return the collection of districts
            return table;
        }

        #endregion

        #region StoreRegion

        /// <summary>
        /// Stores a region to the database
        /// </summary>
        public static void StoreRegion(string regionName, string[] districts, string[] users)
        {
            // stores a region to the datasource using the data services
            RegionDataServices.StoreRegion(regionName, districts, users);
        }
        #endregion

        #region UpdateRegion
        /// <summary>
        /// Updates a region in the database
        /// </summary>
        public static void UpdateRegion(int id_Region, string newName, string[] districts, string[] users)
        {
            // updates the region in the datasource
            RegionDataServices.UpdateRegion(id_Region, newName, districts, users);
        }
        #endregion

        #region DeleteRegion

        /// <summary>
        /// Delete the region from the database
        /// </summary>
        public static void DeleteRegion(int id_Region)
        {
            // deletes the region in the datasource using the data services
            RegionDataServices.DeleteRegion(id_Region);
        }
        #endregion
	}
}
