using System;
using System.Data;
using Ojb.Net.Facade.NullableTypes;
using Dorledex.SepNg2;
using Dorledex.Projects.DataLayer;

namespace Dorledex.Projects.Entities
{
	/// <summary>
	/// A project (row of dorledex0_sep_projekt), e.g. made from a won business opportunity for its
	/// customer. Persist stores a new project or the changes of a read one; the names of its type
	/// and of its businessman (a portal user) come with the stored row. Its stages, slots and change
	/// history are not kept by this program (no caller reads them), so those members throw.
	/// </summary>
	[Serializable]
	public class Project : IProject
	{
		private int idProject;
		private DateTime createdDate;
		private string creator;
		private int idProjectType;
		private string projectType;
		private string projectTypeDescription;
		private int idBusinessman;
		private string businessmanUserName;
		private string businessmanEmail;
		private string businessmanUserFriendlyName;
		private string name;
		private string description;
		private decimal budget;
		private decimal usedBudget;
		private decimal usedBudgetBurden;
		private bool isActive;
		private DateTime modifiedDate;
		private string modifiedBy;
		private NullableGuid idCustomer;
		private string customerName;
		private int orderID;
		private NullableInt32 idReference;
		private NullableInt32 idPrimaryGroup;
		private NullableInt32 idBusinessOpportunity;
		private string businessOpportunityName;
		private NullableDateTime finishDate;

		/// <summary>
		/// A new project; Persist stores it.
		/// </summary>
		public Project()
		{
		}

		/// <summary>
		/// A project read from a stored row. The row must carry every column Load reads, including
		/// the joined type, businessman, customer and opportunity names.
		/// </summary>
		public Project(DataRow row)
		{
			Load(row);
		}

		/// <summary>
		/// Columns read with a cast must be present and not DBNull, or the cast throws.
		/// Convert.ToString turns DBNull into an empty string. Nullable id and date columns become
		/// null references, and a DBNull OrderID becomes 0.
		/// </summary>
		private void Load(DataRow row)
		{
			idProject = (int)row["IdProject"];
			createdDate = (DateTime)row["CreatedDate"];
			creator = Convert.ToString(row["Creator"]);
			idProjectType = (int)row["IdProjectType"];
			projectType = Convert.ToString(row["ProjectType"]);
			projectTypeDescription = Convert.ToString(row["ProjectTypeDescription"]);
			idBusinessman = (int)row["IdBusinessman"];
			businessmanUserName = Convert.ToString(row["BusinessmanUserName"]);
			businessmanEmail = Convert.ToString(row["BusinessmanEmail"]);
			businessmanUserFriendlyName = Convert.ToString(row["BusinessmanUserFriendlyName"]);
			name = (string)row["Name"];
			description = Convert.ToString(row["Description"]);
			budget = (decimal)row["Budget"];
			usedBudget = (decimal)row["UsedBudget"];
			usedBudgetBurden = (decimal)row["UsedBudgetBurden"];
			isActive = (bool)row["IsActive"];
			modifiedDate = (DateTime)row["ModifiedDate"];
			modifiedBy = Convert.ToString(row["ModifiedBy"]);
			// A null customer is what IsOverAllFirms tests for, so DBNull must stay a null
			// reference here.
			idCustomer = row["IdCustomer"] == DBNull.Value ? null : new NullableGuid((Guid)row["IdCustomer"]);
			customerName = Convert.ToString(row["CustomerName"]);
			orderID = row["OrderID"] == DBNull.Value ? 0 : (int)row["OrderID"];
			idReference = row["IdReference"] == DBNull.Value ? null : new NullableInt32((int)row["IdReference"]);
			idPrimaryGroup = row["IdPrimaryGroup"] == DBNull.Value ? null : new NullableInt32((int)row["IdPrimaryGroup"]);
			idBusinessOpportunity = row["IdBusinessOpportunity"] == DBNull.Value ? null : new NullableInt32((int)row["IdBusinessOpportunity"]);
			businessOpportunityName = Convert.ToString(row["BusinessOpportunityName"]);
			finishDate = row["FinishDate"] == DBNull.Value ? null : new NullableDateTime((DateTime)row["FinishDate"]);
		}

		/// <summary>
		/// The same value as IdProject, exposed read-only for the interface.
		/// </summary>
		public int Id
		{
			get { return idProject; }
		}

		public int IdProject
		{
			get { return idProject; }
			set { idProject = value; }
		}

		public DateTime CreatedDate
		{
			get { return createdDate; }
		}

		public string Creator
		{
			get { return creator; }
		}

		public int IdProjectType
		{
			get { return idProjectType; }
			set { idProjectType = value; }
		}

		public string ProjectType
		{
			get { return projectType; }
		}

		public int IdBusinessman
		{
			get { return idBusinessman; }
			set { idBusinessman = value; }
		}

		public string BusinessmanUserName
		{
			get { return businessmanUserName; }
		}

		public string BusinessmanEmail
		{
			get { return businessmanEmail; }
		}

		public string BusinessmanUserFriendlyName
		{
			get { return businessmanUserFriendlyName; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public decimal Budget
		{
			get { return budget; }
			set { budget = value; }
		}

		/// <summary>
		/// UsedBudget and UsedBudgetBurden have no setters; only Load, from the stored row, fills
		/// them.
		/// </summary>
		public decimal UsedBudget
		{
			get { return usedBudget; }
		}

		public decimal UsedBudgetBurden
		{
			get { return usedBudgetBurden; }
		}

		public bool IsActive
		{
			get { return isActive; }
			set { isActive = value; }
		}

		public DateTime ModifiedDate
		{
			get { return modifiedDate; }
			set { modifiedDate = value; }
		}

		public string ModifiedBy
		{
			get { return modifiedBy; }
			set { modifiedBy = value; }
		}

		public NullableGuid IdCustomer
		{
			get { return idCustomer; }
			set { idCustomer = value; }
		}

		public string CustomerName
		{
			get { return customerName; }
			set { customerName = value; }
		}

		/// <summary>
		/// A project of no customer stands over all firms.
		/// </summary>
		public bool IsOverAllFirms
		{
			// The cast to object compares references, so any == operator defined on NullableGuid
			// is not used; only a null reference counts as no customer.
			get { return (object)idCustomer == null; }
		}

		public int OrderID
		{
			get { return orderID; }
		}

		/// <summary>
		/// The stage, history and CanBeSetAsInactive members always throw NotSupportedException, so
		/// callers must not touch them.
		/// </summary>
		public IStage[] ProjectAllStages
		{
			get { throw new NotSupportedException("Project stages are not kept."); }
		}

		public IStage[] ProjectAllOpenStages
		{
			get { throw new NotSupportedException("Project stages are not kept."); }
		}

		public IStage[] ProjectAllOpenStagesForCurrentUser
		{
			get { throw new NotSupportedException("Project stages are not kept."); }
		}

		public IStage[] ProjectAllStagesForCurrentUser
		{
			get { throw new NotSupportedException("Project stages are not kept."); }
		}

		public ISepProjekthistorie[] AllSepProjektHistorie
		{
			get { throw new NotSupportedException("The change history of projects is not kept."); }
		}

		public bool CanBeSetAsInactive
		{
			get { throw new NotSupportedException("Project stages are not kept."); }
		}

		public NullableInt32 IdReference
		{
			get { return idReference; }
			set { idReference = value; }
		}

		public NullableInt32 IdPrimaryGroup
		{
			get { return idPrimaryGroup; }
			set { idPrimaryGroup = value; }
		}

		public NullableInt32 IdBusinessOpportunity
		{
			get { return idBusinessOpportunity; }
			set { idBusinessOpportunity = value; }
		}

		public string BusinessOpportunityName
		{
			get { return businessOpportunityName; }
			set { businessOpportunityName = value; }
		}

		public NullableDateTime FinishDate
		{
			get { return finishDate; }
			set { finishDate = value; }
		}

		public IProjectType GetRelatedProjectType()
		{
			// Built from the names carried with the project row, not read again from the store.
			// Before the first Persist, name and description are still null.
			return new ProjectType(idProjectType, projectType, projectTypeDescription);
		}

		/// <summary>
		/// Stores a new project (which then has its IdProject) or the changes of a read one, and
		/// takes back the stored row.
		/// </summary>
		public void Persist()
		{
			// IdProject 0 marks a project not yet stored. Once the inserted row is loaded it
			// carries its id, so a second Persist updates instead of inserting again.
			DataRow row = idProject == 0 ? ProjectsDataLayer.InsertProject(this) : ProjectsDataLayer.UpdateProject(this);
			// Reloading takes the stored row as the new state, including dates, used budgets and
			// joined names that only the store fills in.
			Load(row);
		}
	}
}
