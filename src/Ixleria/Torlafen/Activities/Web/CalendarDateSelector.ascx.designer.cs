#pragma warning disable 1591

namespace Ixleria.Torlafen.Activities.Web {
    
    
    public partial class CalendarDateSelector {
        
        /// <summary>
        /// ChDay control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton ChDay;
        
        /// <summary>
        /// ChWeek control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton ChWeek;
        
        /// <summary>
        /// PreviousWeek control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton PreviousWeek;
        
        /// <summary>
        /// Today control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton Today;
        
        /// <summary>
        /// NextWeek control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton NextWeek;
        
        /// <summary>
        /// tb_ChoosenDate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox tb_ChoosenDate;
        
        /// <summary>
        /// RegularExpressionValidator1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    }
}
