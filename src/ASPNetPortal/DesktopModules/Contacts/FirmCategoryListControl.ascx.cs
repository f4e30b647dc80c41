using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using ASPNetPortal.UserControls;
using Dorledex.Components;
using Contacts.publicservices;
using Contacts.services;
using Contacts.publicentities;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// Управление списком категорий фирм
	/// </summary>
	public abstract class FirmCategoryListControl : ASPNetPortal.PortalModuleControl
	{
		
		protected ASPNetPortal.UserControls.SuperListingControl FirmCategories;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended NewItem;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended EditItem;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended DeleteItem;
		protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;


		/// <summary>
		/// The list is bound on every load, postbacks included, so SelectedId and the click
		/// handlers see bound data.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// BindData runs again here so that the list reflects any create or delete done by a click
		/// handler, which fires after Page_Load but before PreRender.
		/// </summary>
		protected override void OnPreRender(System.EventArgs e)
		{
			/* Здесь выполняется загрузка данных в Grid-контрол и установка параметров видимости
			 * различных частей визуального интерфейса
			 */

			BindData();

			// Если записей нет - личи функциональную панель для облегчения труда
			FunctionPanel.Enabled = FirmCategories.NumberOfItems > 0;

			base.OnPreRender(e);
		}

		/// <summary>
		/// The function panel is moved into the listing's OtherFunctions before InitializeComponent
		/// wires the button events and before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			/* Привязываем дополнительные функциональные возможности на панели функций
			 * данного элемента управления */
			Dorledex.Components.Functions.AddControlsToChildControlsCollection(FirmCategories.OtherFunctions, new System.Web.UI.Control[]{ FunctionPanel });

			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.Load += new System.EventHandler(this.Page_Load);
			this.NewItem.Click += new System.Web.UI.ImageClickEventHandler(this.NewItem_Click);
			this.EditItem.Click += new System.Web.UI.ImageClickEventHandler(this.EditItem_Click);
			this.DeleteItem.Click += new System.Web.UI.ImageClickEventHandler(this.DeleteItem_Click);
			this.FirmCategories.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(this.FirmCategories_PropertyNotFound);

		}


		#region Привязка данных
		/// <summary>
		/// Привязываем данные к элементу управления
		/// </summary>
		private void BindData()
		{
			// 1. Данные для привязки предоставляет сервис получения списка категорий фирм
			FirmCategories.DataSource = FirmCategoryServices.GetAllFirmCategories();
			
			// 2. Связываем данные
			FirmCategories.DataBind();
		}


		/// <summary>
		/// Every image built here has the ID "ActiveImage", one for each row.
		/// </summary>
		private System.Web.UI.WebControls.Image GetImage(string imageURL, string imageToolTip)
		{
			System.Web.UI.WebControls.Image imgActivesImage = new System.Web.UI.WebControls.Image();
			imgActivesImage.ID = "ActiveImage";
			imgActivesImage.ImageUrl = imageURL;
			imgActivesImage.ToolTip = imageToolTip;
			imgActivesImage.AlternateText = imageToolTip;
			return imgActivesImage;
		}

		#endregion

		#region Функциональные обработчики событий

		private void NewItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty parameter array is passed here, so the edit page opens without a code and
			// creates a new category.
			Portal.Redirect( typeof(EditFirmCategory), new string[]{""});
		}

		private void EditItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The selected category's code is passed to the edit page under the "Code" key.
			Portal.Redirect( typeof(EditFirmCategory), new string[]{"Code", FirmCategories.SelectedId});
		}


		private void DeleteItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The list is not rebound here; the refreshed data appears because OnPreRender binds
			// it again after this handler.
			FirmCategoryServices.DeleteFirmCategory( FirmCategories.SelectedId);
		}


		#endregion

		/// <summary>
		/// Обработчик свойств элемента управления
		/// </summary>
		private object FirmCategories_PropertyNotFound(object sender, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
		{
			// This cast assumes every data item comes from GetAllFirmCategories, so it is a
			// FirmCategory; any other item type throws InvalidCastException.
			FirmCategory firmCategoryItem = (FirmCategory) e.DataSourceObjectItem;

			// перебор имен свойств
			switch( e.PropertyName.ToLower())
			{
					// Иконка активности
				case "activeimage":
					// The active flag selects the icon and the tooltip text, which also serves as
					// the alternate text.
					return firmCategoryItem.IsActive  ? 
									GetImage( Functions.GetCurrentImagesFolder + "/active.gif", "Aktivní") : 
									GetImage( Functions.GetCurrentImagesFolder + "/notactive.gif", "Neaktivní");
			}

			// Если нет ни одного свойства - отдаем пустой объект
			return null;
		}
	}
}
