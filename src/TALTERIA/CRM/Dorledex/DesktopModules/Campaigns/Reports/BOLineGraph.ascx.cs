/*
 * Report control that loads line-graph rows from ReportServices on the first read of Data and
 * derives the smallest and largest Summary across them. Both extremes read Data, so whichever is
 * read first performs the load. Each caches its result and uses the type's extreme value as its
 * "unset" marker.
 */
namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	using System;

    public class BOLineGraph : VMLReport
	{
        private global::Campaigns.Entities.PartOfBOLineGraph[] _Data = null;
        public global::Campaigns.Entities.PartOfBOLineGraph[] Data
        {
            get 
            {
                if (_Data == null)
                {
                    _Data = global::Campaigns.Services.ReportServices.GetDataForBOLineGraph();
                }

                return _Data;
            }
        }

        /// <summary>
        /// Starts at decimal.MinValue; for rows whose Summary values are 3, 7 and 5 the scan leaves
        /// 7. On empty Data it returns decimal.MinValue and rescans on each read.
        /// </summary>
        private decimal _MaxSummary = decimal.MinValue;
        public decimal MaxSummary
        {
            get 
            {
                if (_MaxSummary == decimal.MinValue)
                {
                    foreach(global::Campaigns.Entities.PartOfBOLineGraph item in Data)
                    {
                        if ( item.Summary > _MaxSummary)
                            _MaxSummary = item.Summary; 
                    }
                }

                return _MaxSummary;
            }
        }

        /// <summary>
        /// Mirrors MaxSummary: for Summary values 3, 7 and 5 the result is 3, and empty Data yields
        /// decimal.MaxValue.
        /// </summary>
        private decimal _MinSummary = decimal.MaxValue;
        public decimal MinSummary
        {
            get 
            {
                if (_MinSummary == decimal.MaxValue)
                {
                    foreach(global::Campaigns.Entities.PartOfBOLineGraph item in Data)
                    {
                        if ( item.Summary < _MinSummary)
                            _MinSummary = item.Summary; 
                    }
                }

                return _MinSummary;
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
