/*
 * Pipeline report control that fetches its rows from ReportServices on the first read of Data and
 * keeps them for the control's lifetime. It computes MaxNumberOfOP from those rows on demand.
 */
namespace TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	using System;

    public class BOPipeLine : VMLReport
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
        /// Both counts of every row are compared: a row with 4 and 9 followed by one with 6 and 2
        /// gives 9. -1 means not yet computed, and the value remains -1 when Data is empty.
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
