using System;
using System.Collections;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using ASPNetPortal;
using Dorledex.Projects.Entities;
using Dorledex.Projects.Services;
using Talteria.CRM.Core.Services;
using Xunit;

namespace Tests
{
	// 024 projects (SEP, area 12) through the SQL Server stand-in and MariaDB (db/12-projects.sql).
	public class ProjectsTests
	{
		// A project as the won business opportunity's phase change makes it
		// (BusinessOpportunityPhaseChangedControl.CreateProject), by the signed-in administrator.
		internal static IProject CreateProject(Guid firm, string name, bool active)
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			Project project = new Project();
			project.IsActive = active;
			project.IdCustomer = new Ojb.Net.Facade.NullableTypes.NullableGuid(firm);
			project.CustomerName = "Pekárna Novák s.r.o.";
			project.IdBusinessman = PortalSecurity.UserId;
			project.IdProjectType = ProjectTypesServices.GetDefaultProjectTypeId();
			project.Name = name;
			project.Description = String.Empty;
			project.IdBusinessOpportunity = 4;
			project.BusinessOpportunityName = "Dodávky pečiva";
			project.IdPrimaryGroup = 1;
			project.Budget = 120000m;
			project.ModifiedDate = DateTime.Now;
			project.ModifiedBy = PortalSecurity.UserEmail;
			project.Persist();
			return project;
		}

		// Area 12 job 3: the invoicing request offers the firm's open projects, with the businessman's e-mail.
		[Fact]
		public void TheOpenProjectsOfAFirmAreOfferedForAnInvoicingRequest()
		{
			Guid firm = Guid.NewGuid();
			IProject open = CreateProject(firm, "Kantýna", true);
			CreateProject(firm, "Kantýna 2019", false);

			IProject offered = Assert.Single(ProjectsServices.GetAllOpenProjectsForFirm(firm));
			Assert.Equal(open.IdProject, offered.IdProject);
			Assert.Equal("admin@localhost", offered.BusinessmanEmail);
			Assert.Equal("Kantýna", ProjectsServices.GetProjectById(open.IdProject).Name);
			Assert.Null(ProjectsServices.GetProjectById(-1));
		}
	}
}
