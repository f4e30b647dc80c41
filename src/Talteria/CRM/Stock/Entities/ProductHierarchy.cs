using System;
using System.Data;
using Talteria.CRM.Core.Localization;

namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// A product category in the category tree. Its name is a localization key (L_CategoryName);
	/// CategoryName is its text in the current culture, which ProductHierarchyDB stores on update.
	/// </summary>
	[Serializable]
	public class ProductHierarchy
	{
		private int _id;
		private string _l_CategoryName;
		private string _categoryName;
		private int _id_ParentCategory;
		private bool _isActive;
		private ProductHierarchy _parentCategory;

		public ProductHierarchy(DataRow data, ProductHierarchy parentCategory)
		{
			this._id = (int)data["id"];
			this._l_CategoryName = (string)data["L_CategoryName"];
			// Translated once, in the culture current when the row is read; the setter may later
			// replace this text.
			this._categoryName = Translator.ReturnLocString(_l_CategoryName);
			// The cast throws on NULL, so a top-level category must still store an int here.
			this._id_ParentCategory = (int)data["id_ParentCategory"];
			this._isActive = (bool)data["IsActive"];
			this._parentCategory = parentCategory;
		}

		public int Id
		{
			get { return _id; }
		}

		public string L_CategoryName
		{
			get { return _l_CategoryName; }
		}

		public string CategoryName
		{
			get { return _categoryName; }
			set { _categoryName = value; }
		}

		public int Id_ParentCategory
		{
			get { return _id_ParentCategory; }
			set { _id_ParentCategory = value; }
		}

		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		public ProductHierarchy ParentCategory
		{
			get { return _parentCategory; }
		}

		public static ProductHierarchy[] InstancesFromTable(DataTable data)
		{
			ProductHierarchy[] instances = new ProductHierarchy[data.Rows.Count];
			for (int i = 0; i < instances.Length; i++)
				instances[i] = new ProductHierarchy(data.Rows[i], null);
			return instances;
		}
	}
}
