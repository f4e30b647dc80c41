/*
 * Defines VMLReport, a portal module base that stores a Report entity in a public field and
 * exposes it through a property, and Activities, a report control built on it. Activities loads
 * pipeline rows from ReportServices on the first read of Data and caches them for the control's
 * lifetime. MaxNumberOfOP scans those rows once for the largest of the two per-row counts, so
 * reading it also triggers the data load.
 */
namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
    using System;

	public class VMLReport : ASPNetPortal.PortalModuleControl
	{
		public global::Campaigns.Entities.Report Report
		{
			set
			{
				_Report = value;
			}
			get
			{
				return _Report;
			}
		}

		public global::Campaigns.Entities.Report _Report = null;
	}

    public class Activities : VMLReport
	{	
        private global::Campaigns.Entities.PartOfBOPipeLine[] _Data = null;
        public global::Campaigns.Entities.PartOfBOPipeLine[] Data
        {
            get 
            {
                if (_Data == null)
                {
                    _Data = global::Campaigns.Services.ReportServices.GetDataForBOPipeLine();
                }

                return _Data;
            }
        }


        /// <summary>
        /// -1 marks the value as not yet computed; if Data is empty or no count exceeds -1, the
        /// value stays -1 and the next read scans again.
        /// </summary>
        private int _MaxNumberOfOP = -1;
        public int MaxNumberOfOP
        {
            get 
            {
                if (_MaxNumberOfOP == -1)
                {
                    foreach(global::Campaigns.Entities.PartOfBOPipeLine item in Data)
                    {
                        if ( item.NumberOfBO_1 > _MaxNumberOfOP)
                            _MaxNumberOfOP = item.NumberOfBO_1; 
                        if ( item.NumberOfBO_2 > _MaxNumberOfOP)
                            _MaxNumberOfOP = item.NumberOfBO_2; 
                    }
                }

                return _MaxNumberOfOP;
            }
        }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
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
			this.Load += new System.EventHandler( this.Page_Load );
		}
		#endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
        }
	}
}
