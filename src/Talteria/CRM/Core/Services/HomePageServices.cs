using System.Data;
using System.Web;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities;

namespace Talteria.CRM.Core.Services
{
    /// <summary>
    /// Provides Home Page services.
    /// </summary>
    public class HomePageServices
    {
        #region Get Home Page
        /// <summary>
        /// Get all active home pages
        /// </summary>
        /// <returns></returns>
		public static HomePage[] GetAllActiveHomePages()
		{
            // Maps every row of the data layer result to a HomePage.
            DataTable table = HomePageDataLayer.GetAllActiveHomePages();
            return Talteria.CRM.Core.Entities.HomePage.GetObjectsFromDataTable(table);
		}
        
        /// <summary>
        /// Gets home page by id
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        public static HomePage GetHomePageById(int id)
        {
            Talteria.CRM.Core.Entities.HomePage homePage = null;
            
            // Returns null when no row is found for the id.
            DataRow dataRow = HomePageDataLayer.GetHomePageById(id);

            if(dataRow != null)
                homePage = new Talteria.CRM.Core.Entities.HomePage(dataRow);

            return homePage;
        }
        /// <summary>
        /// Gets the user home page based on the user id.
        /// </summary>
        /// <param name="idUser"></param>
        /// <returns></returns>
        public static HomePage GetUserHomePageByUserId(int idUser)
        {
            // Returns null when the user has no home page row.
            DataRow dataRow = HomePageDataLayer.GetUserHomePageByUserId(idUser);
            HomePage homePage = null;
            
            if(dataRow != null) homePage = new HomePage(dataRow);
            
            return homePage;
        }
        #endregion

        #region Save Home Page
        /// <summary>
        /// Saves the home page for a specified user.
        /// </summary>
        /// <param name="idUser">Id of the user</param>
        /// <param name="idHomePage">Id of the home page</param>
        public static void SaveHomePageForUser(int idUser, int idHomePage)
        {
            // Persistence of the pairing is left entirely to the data layer.
            HomePageDataLayer.SaveHomePageForUser(idUser, idHomePage);
        }
        #endregion
    }
}
