/*
 * Shows the current user's monthly plan values for a chosen year in a DataGrid, checks them
 * against the stored quarter totals, and saves edited values. On every request GetSource reads the
 * rows for the user, the selected year and IdContact. SetQuarterSums then totals those rows per
 * quarter, fills the quarter labels and records whether each quarter's month plans add up to its
 * stored quarter sum. BindControl sets column headers and binds the cached rows, and
 * Lister_ItemDataBound paints mismatched quarters red and clears the edit cell where editing is
 * not allowed. dgLister_Update clamps the entered values, saves them through TargetingServices,
 * and reloads and rebinds so the totals reflect the saved data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using ASPNetPortal;

using Pharma.Entities;
using Pharma.Services;

namespace Dorledex.DesktopModules.Pharma
{
    /// <summary>
    /// Code-behind whose protected control fields are matched by ID to the user control's markup.
    /// All totals, flags and cached rows live in instance fields and are rebuilt on each request,
    /// so nothing here persists between postbacks except what the controls keep in view state.
    /// </summary>
    public abstract  class TargetingMonthControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Set in OnInit from the license customization level. It decides whether the second plan
        /// column and its label and messages use the Keppra texts or the HiProduct texts.
        /// </summary>
        private bool isALDERENCustomization = false;
        /// <summary>
        /// Every button, label, header and message text in the control is read from this object by
        /// key and converted with ToString.
        /// </summary>
        public ASPNetPortal.Components._ _ = new ASPNetPortal.Components._();
        #region   Controls
        protected System.Web.UI.WebControls.DropDownList DropDownListYear;
        protected System.Web.UI.WebControls.DataGrid dgLister;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Label LabelUserIsNotRepresentant;
        /// <summary>
        /// Quarter totals of the PCT plan, one label per quarter. SetQuarterSums fills them from
        /// the stored quarter sums, not from the monthly values, so they show the target the months
        /// are checked against.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelPlanPCT1;
        protected System.Web.UI.WebControls.Label LabelPlanPCT2;
        protected System.Web.UI.WebControls.Label LabelPlanPCT3;
        protected System.Web.UI.WebControls.Label LabelPlanPCT4;

        /// <summary>
        /// Quarter totals of the Keppra plan, filled the same way from the stored quarter sums.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelPlanKeppra1;
        protected System.Web.UI.WebControls.Label LabelPlanKeppra2;
        protected System.Web.UI.WebControls.Label LabelPlanKeppra3;
        protected System.Web.UI.WebControls.Label LabelPlanKeppra4;

        /// <summary>
        /// Year totals: the sum of the four quarter values shown in the labels above.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelPlanPCTSum;
        protected System.Web.UI.WebControls.Label LabelPlanKeppraSum;

        /// <summary>
        /// Both plan name labels are set once in OnInit; the product label depends on
        /// isALDERENCustomization.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelProductPlanText;
        protected System.Web.UI.WebControls.Label LabelPotencialPlanText;
        #endregion

        #region Validatory

        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
        protected System.Web.UI.WebControls.ValidationSummary valSum;

        #endregion 	

        /// <summary>
        /// Bounds that both GetTextBoxValue overloads clamp entered values into, and that
        /// Lister_PropertyNotFound reports as the validator maximum. For example, 1500 is saved as
        /// 1000 and -5 is saved as 0.
        /// </summary>
        private int PlanMinValue = 0;
        private int PlanMaxValue = 1000;

        /// <summary>
        /// Stored quarter targets, taken only from rows that carry a quarter sum. SetQuarterSums
        /// resets and refills them on every GetSource call.
        /// </summary>
        private int TargetingSumQuarter1PCT = 0;
        private int TargetingSumQuarter2PCT = 0;
        private int TargetingSumQuarter3PCT = 0;
        private int TargetingSumQuarter4PCT = 0;
        private int TargetingSumQuarter1Keppra = 0;
        private int TargetingSumQuarter2Keppra = 0;
        private int TargetingSumQuarter3Keppra = 0;
        private int TargetingSumQuarter4Keppra = 0;
        /// <summary>
        /// Sums of the monthly plan values per quarter. SetQuarterSums compares them with the
        /// stored quarter targets above.
        /// </summary>
        private int MonthSumQuarter1PCT = 0;
        private int MonthSumQuarter2PCT = 0;
        private int MonthSumQuarter3PCT = 0;
        private int MonthSumQuarter4PCT = 0;
        private int MonthSumQuarter1Keppra = 0;
        private int MonthSumQuarter2Keppra = 0;
        private int MonthSumQuarter3Keppra = 0;
        private int MonthSumQuarter4Keppra = 0;

        /// <summary>
        /// True when a quarter's stored sum equals the sum of its months; SetPCTSumToRed and
        /// SetKeppraSumToRed read these flags. They start true, so no cell is marked red before
        /// SetQuarterSums has run.
        /// </summary>
        private bool IsSumQuarter1PCTOK = true;
        private bool IsSumQuarter2PCTOK = true;
        private bool IsSumQuarter3PCTOK = true;
        private bool IsSumQuarter4PCTOK = true;
        private bool IsSumQuarter1KeppraOK = true;
        private bool IsSumQuarter2KeppraOK = true;
        private bool IsSumQuarter3KeppraOK = true;
        private bool IsSumQuarter4KeppraOK = true;


        /// <summary>
        /// Passed together with the user id and the year to TargetingServices.GetTargetingMonth. If
        /// it is never set, Guid.Empty is passed.
        /// </summary>
        private System.Guid _idContact = System.Guid.Empty;
        public System.Guid IdContact
        {
            get
            {
                return this._idContact;
            }
            set
            {
                this._idContact = value;
            }
        }
        #region Column Index Settings
        /// <summary>
        /// -1 means column is not present in the dataGrid in actual settings
        /// </summary>
        private int editColumnIndex = -1;
        /// <summary>
        /// Set to the position of the BoundColumn whose DataField is exactly "Month".
        /// </summary>
        private int monthColumnIndex = -1;
        /// <summary>
        /// Set to the position of the TemplateColumn whose SortExpression is MonthPlanPCT or
        /// MonthPlanKeppra. The sort expression stays fixed while BindControl replaces matching
        /// template header text, so it can still be found after relabelling.
        /// </summary>
        private int templateColumnIndexPCT = -1;
        private int templateColumnIndexKep = -1;

        /// <summary>
        /// Each of these four properties runs DetectColumnsIndexes on its first read. Once
        /// detection succeeds, later reads in the same request return the cached positions.
        /// </summary>
        private int EditColumnIndex
        {
            get
            {
                if (!columnIndexesDetected)
                    DetectColumnsIndexes();
                return editColumnIndex;
            }
        }

        private int TemplateColumnIndexPCT
        {
            get
            {
                if (!columnIndexesDetected)
                    DetectColumnsIndexes();
                return templateColumnIndexPCT;
            }
        }

        private int TemplateColumnIndexKep
        {
            get
            {
                if (!columnIndexesDetected)
                    DetectColumnsIndexes();
                return templateColumnIndexKep;
            }
        }

        private int MonthColumnIndex
        {
            get
            {
                if (!columnIndexesDetected)
                    DetectColumnsIndexes();
                return monthColumnIndex;
            }
        }

        private bool columnIndexesDetected = false;
        /// <summary>
        /// Scans the grid's columns once and records the edit, Month and plan template column
        /// positions. If the grid or its column collection is missing, the flag stays false and the
        /// next property read tries again. If two columns match the same rule, the later one wins;
        /// a kind that is not found keeps -1.
        /// </summary>
        private void DetectColumnsIndexes()
        {
            if (dgLister == null || dgLister.Columns == null)
            {
                columnIndexesDetected = false;
                return;
            }
            for (int i = 0; i < dgLister.Columns.Count; i++)
            {
                if (dgLister.Columns[i] is System.Web.UI.WebControls.EditCommandColumn)
                    editColumnIndex = i;
                else if (dgLister.Columns[i] is System.Web.UI.WebControls.BoundColumn)
                {
                    System.Web.UI.WebControls.BoundColumn col = (System.Web.UI.WebControls.BoundColumn)dgLister.Columns[i];
                    if (col.DataField == "Month")
                        monthColumnIndex = i;
                }
                else if (dgLister.Columns[i] is System.Web.UI.WebControls.TemplateColumn)
                {
                    System.Web.UI.WebControls.TemplateColumn col = (System.Web.UI.WebControls.TemplateColumn)dgLister.Columns[i];
                    if (col.SortExpression.Equals("MonthPlanPCT"))
                        templateColumnIndexPCT = i;
                    else if (col.SortExpression.Equals("MonthPlanKeppra"))
                        templateColumnIndexKep = i;
                }
            }
            columnIndexesDetected = true;
        }
        #endregion Column Index Settings

        #region Roles
        private bool actualUserIsRepresentant = false;
        private bool rolesFilled = false;

        /// <summary>
        /// Asks PortalSecurity whether the user is in the Representant_PHARMA role and caches the
        /// answer for the rest of the request.
        /// </summary>
        protected void fillRoles()
        {
            actualUserIsRepresentant = ASPNetPortal.PortalSecurity.IsInRole(ASPNetPortal.PortalSecurity.EnumRoles.Representant_PHARMA);

            rolesFilled = true;
        }

        /// <summary>
        /// Filled on first read; this decides whether updates are saved and whether month rows keep
        /// their edit link.
        /// </summary>
        protected bool ActualUserIsRepresentant
        {
            get
            {
                if (!rolesFilled)
                    fillRoles();
                return actualUserIsRepresentant;
            }
        }
        #endregion Roles

        /// <summary>
        /// The order of calls matters here. FillControls must add the years before GetSource reads
        /// DropDownListYear.SelectedItem; on the first request the first item, the current year, is
        /// selected. On postback the list comes back from view state, GetSource still runs so
        /// DataSrc and the quarter flags exist for the event handlers, and the grid is not rebound
        /// here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // page load

            if (!IsPostBack)
                FillControls();

            GetSource();

            if (!IsPostBack)
                BindControl();

            // Runs on every request, so the warning label follows the current role check.
            SetVisibility();
        }
        /// <summary>
        /// Runs after Load and after the event handlers on every request, so these texts are the
        /// last ones set on the button, the label and the headers of columns 0, 2 and 4.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            Languages();
        }

        /// <summary>
        /// Uses fixed column positions, not the detected indexes. Column 5 is cast to
        /// EditCommandColumn, so if the grid columns are reordered in markup, these indexes must
        /// change too or the cast fails.
        /// </summary>
        private void Languages()
        {
            btnSearch.Text = _["PHARMA_TargetingMonthControl_btnSearch_Text"].ToString();
            LabelUserIsNotRepresentant.Text = this._["PHARMA_TargetingMonthControl_LabelUserIsNotRepresentant_Text"].ToString();

            dgLister.Columns[0].HeaderText = _["PHARMA_TargetingMonthControl_dgLister_HeaderText1"].ToString();
            dgLister.Columns[2].HeaderText = _["PHARMA_TargetingMonthControl_dgLister_HeaderText2"].ToString();
            dgLister.Columns[4].HeaderText = _["PHARMA_TargetingMonthControl_dgLister_HeaderText3"].ToString();

            ((System.Web.UI.WebControls.EditCommandColumn)(this.dgLister.Columns[5])).CancelText = _["PHARMA_TargetingMonthControl_dgLister_CancelText"].ToString();
            ((System.Web.UI.WebControls.EditCommandColumn)(this.dgLister.Columns[5])).EditText = _["PHARMA_TargetingMonthControl_dgLister_EditText"].ToString();
            ((System.Web.UI.WebControls.EditCommandColumn)(this.dgLister.Columns[5])).UpdateText = _["PHARMA_TargetingMonthControl_dgLister_UpdateText"].ToString();
        }



        /// <summary>
        /// Year totals of the stored quarter targets; used for the sum labels and for the month 100
        /// row check.
        /// </summary>
        private int GetTargetingSumQuarterPCT_SUM()
        {
            return TargetingSumQuarter1PCT + TargetingSumQuarter2PCT + TargetingSumQuarter3PCT + TargetingSumQuarter4PCT;
        }
        private int GetTargetingSumQuarterKeppra_SUM()
        {
            return TargetingSumQuarter1Keppra + TargetingSumQuarter2Keppra + TargetingSumQuarter3Keppra + TargetingSumQuarter4Keppra;
        }

        /// <summary>
        /// Year totals of the monthly plan values, compared against the stored year targets for the
        /// month 100 row.
        /// </summary>
        private int GetMonthSumQuarterPCT_SUM()
        {
            return MonthSumQuarter1PCT + MonthSumQuarter2PCT + MonthSumQuarter3PCT + MonthSumQuarter4PCT;
        }
        private int GetMonthSumQuarterKeppra_SUM()
        {
            return MonthSumQuarter1Keppra + MonthSumQuarter2Keppra + MonthSumQuarter3Keppra + MonthSumQuarter4Keppra;
        }


        /// <summary>
        /// Required because SetQuarterSums adds with +=, and GetSource can run twice in one request
        /// (in Load and again after an update).
        /// </summary>
        private void NullQuarterSums()
        {
            TargetingSumQuarter1PCT = 0;
            TargetingSumQuarter2PCT = 0;
            TargetingSumQuarter3PCT = 0;
            TargetingSumQuarter4PCT = 0;
            TargetingSumQuarter1Keppra = 0;
            TargetingSumQuarter2Keppra = 0;
            TargetingSumQuarter3Keppra = 0;
            TargetingSumQuarter4Keppra = 0;

            MonthSumQuarter1PCT = 0;
            MonthSumQuarter2PCT = 0;
            MonthSumQuarter3PCT = 0;
            MonthSumQuarter4PCT = 0;
            MonthSumQuarter1Keppra = 0;
            MonthSumQuarter2Keppra = 0;
            MonthSumQuarter3Keppra = 0;
            MonthSumQuarter4Keppra = 0;
        }

        /// <summary>
        /// Groups rows by Month into quarters 1–3, 4–6, 7–9 and 10–12. Any other month value, such
        /// as 100, matches no case and is not counted. Every row adds its MonthPlan values to the
        /// month totals, but QuarterSum values are added only from rows where
        /// MonthContainsQuarterSum is true. For example, months 1, 2 and 3 with PCT plans 10, 20
        /// and 30 and one row carrying QuarterSumPCT 50 give 50 against 60, so IsSumQuarter1PCTOK
        /// becomes false. A null or empty source leaves all totals at 0 and all flags true.
        /// </summary>
        private void SetQuarterSums(TargetingMonth[] source)
        {
            NullQuarterSums();
            if (source != null && source.Length > 0)
            {
                for (int i = 0; i < source.Length; i++)
                {
                    TargetingMonth t = source[i];
                    switch (t.Month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            {
                                if (t.MonthContainsQuarterSum())
                                {
                                    TargetingSumQuarter1PCT += t.QuarterSumPCT;
                                    TargetingSumQuarter1Keppra += t.QuarterSumKeppra;
                                }
                                MonthSumQuarter1PCT += t.MonthPlanPCT;
                                MonthSumQuarter1Keppra += t.MonthPlanKeppra;
                                break;
                            }
                        case 4:
                        case 5:
                        case 6:
                            {
                                if (t.MonthContainsQuarterSum())
                                {
                                    TargetingSumQuarter2PCT += t.QuarterSumPCT;
                                    TargetingSumQuarter2Keppra += t.QuarterSumKeppra;
                                }
                                MonthSumQuarter2PCT += t.MonthPlanPCT;
                                MonthSumQuarter2Keppra += t.MonthPlanKeppra;
                                break;
                            }
                        case 7:
                        case 8:
                        case 9:
                            {
                                if (t.MonthContainsQuarterSum())
                                {
                                    TargetingSumQuarter3PCT += t.QuarterSumPCT;
                                    TargetingSumQuarter3Keppra += t.QuarterSumKeppra;
                                }
                                MonthSumQuarter3PCT += t.MonthPlanPCT;
                                MonthSumQuarter3Keppra += t.MonthPlanKeppra;
                                break;
                            }
                        case 10:
                        case 11:
                        case 12:
                            {
                                if (t.MonthContainsQuarterSum())
                                {
                                    TargetingSumQuarter4PCT += t.QuarterSumPCT;
                                    TargetingSumQuarter4Keppra += t.QuarterSumKeppra;
                                }
                                MonthSumQuarter4PCT += t.MonthPlanPCT;
                                MonthSumQuarter4Keppra += t.MonthPlanKeppra;
                                break;
                            }
                    }
                }
            }

            // The labels show the stored quarter targets, not the month totals.
            LabelPlanPCT1.Text = TargetingSumQuarter1PCT.ToString();
            LabelPlanPCT2.Text = TargetingSumQuarter2PCT.ToString();
            LabelPlanPCT3.Text = TargetingSumQuarter3PCT.ToString();
            LabelPlanPCT4.Text = TargetingSumQuarter4PCT.ToString();
            LabelPlanKeppra1.Text = TargetingSumQuarter1Keppra.ToString();
            LabelPlanKeppra2.Text = TargetingSumQuarter2Keppra.ToString();
            LabelPlanKeppra3.Text = TargetingSumQuarter3Keppra.ToString();
            LabelPlanKeppra4.Text = TargetingSumQuarter4Keppra.ToString();

            LabelPlanPCTSum.Text = GetTargetingSumQuarterPCT_SUM().ToString();
            LabelPlanKeppraSum.Text = GetTargetingSumQuarterKeppra_SUM().ToString();

            // Each flag is true only when the target equals the month total exactly; there is no
            // tolerance.
            IsSumQuarter1PCTOK = TargetingSumQuarter1PCT == MonthSumQuarter1PCT;
            IsSumQuarter2PCTOK = TargetingSumQuarter2PCT == MonthSumQuarter2PCT;
            IsSumQuarter3PCTOK = TargetingSumQuarter3PCT == MonthSumQuarter3PCT;
            IsSumQuarter4PCTOK = TargetingSumQuarter4PCT == MonthSumQuarter4PCT;

            IsSumQuarter1KeppraOK = TargetingSumQuarter1Keppra == MonthSumQuarter1Keppra;
            IsSumQuarter2KeppraOK = TargetingSumQuarter2Keppra == MonthSumQuarter2Keppra;
            IsSumQuarter3KeppraOK = TargetingSumQuarter3Keppra == MonthSumQuarter3Keppra;
            IsSumQuarter4KeppraOK = TargetingSumQuarter4Keppra == MonthSumQuarter4Keppra;
        }

        /// <summary>
        /// Maps a month to its quarter flag and returns true when that quarter's PCT values do not
        /// match. Month 100 is the summary row and compares year totals instead. So a difference
        /// that cancels out across quarters leaves it black: for example, Q1 five over and Q2 five
        /// under still give equal year totals. Any other month returns false.
        /// </summary>
        private bool SetPCTSumToRed(int Month)
        {
            switch (Month)
            {
                case 1:
                case 2:
                case 3:
                    return !IsSumQuarter1PCTOK;
                case 4:
                case 5:
                case 6:
                    return !IsSumQuarter2PCTOK;
                case 7:
                case 8:
                case 9:
                    return !IsSumQuarter3PCTOK;
                case 10:
                case 11:
                case 12:
                    return !IsSumQuarter4PCTOK;
                case 100:
                    return !(GetTargetingSumQuarterPCT_SUM() == GetMonthSumQuarterPCT_SUM());
            }
            return false;
        }
        /// <summary>
        /// Same rule as SetPCTSumToRed, applied to the Keppra totals and flags.
        /// </summary>
        private bool SetKeppraSumToRed(int Month)
        {
            switch (Month)
            {
                case 1:
                case 2:
                case 3:
                    return !IsSumQuarter1KeppraOK;
                case 4:
                case 5:
                case 6:
                    return !IsSumQuarter2KeppraOK;
                case 7:
                case 8:
                case 9:
                    return !IsSumQuarter3KeppraOK;
                case 10:
                case 11:
                case 12:
                    return !IsSumQuarter4KeppraOK;
                case 100:
                    return !(GetTargetingSumQuarterKeppra_SUM() == GetMonthSumQuarterKeppra_SUM());
            }
            return false;
        }

        /// <summary>
        /// Shows the warning label only to users without the representative role.
        /// </summary>
        private void SetVisibility()
        {
            LabelUserIsNotRepresentant.Visible = !ActualUserIsRepresentant;
        }

        /// <summary>
        /// For current year Y, adds Y and Y+1 with the same text and value, so the year parsed from
        /// SelectedItem.Value is the one shown. It runs only on the first request; view state
        /// restores the items on postback.
        /// </summary>
        private void FillControls()
        {
            // DropDownListYear
            int curYear = DateTime.Now.Year;
            int nextYear = curYear + 1;
            DropDownListYear.Items.Add(new ListItem(curYear.ToString(), curYear.ToString()));
            DropDownListYear.Items.Add(new ListItem(nextYear.ToString(), nextYear.ToString()));

            return;
        }

        /// <summary>
        /// The portal user id, passed as the representative to every read and update.
        /// </summary>
        private int GetActualRepresentantId()
        {
            return ASPNetPortal.PortalSecurity.UserId;
        }


        /// <summary>
        /// Sets header text on columns whose DataField (bound columns) or HeaderText (template
        /// columns) equals MonthPlanPCT or MonthPlanKeppra, ignoring case. A template header is
        /// only replaced while it still holds that raw name. It then binds DataSrc, which GetSource
        /// must have filled earlier in the same request.
        /// </summary>
        private void BindControl()
        {
            System.Web.UI.WebControls.BoundColumn boundCol;
            System.Web.UI.WebControls.TemplateColumn templCol;

            for (int i = 0; i < dgLister.Columns.Count; i++)
            {

                templCol = dgLister.Columns[i] as System.Web.UI.WebControls.TemplateColumn;
                boundCol = dgLister.Columns[i] as System.Web.UI.WebControls.BoundColumn;
                #region column has been bounded by name of column???
                if (boundCol != null)
                {

                    if (string.Compare(boundCol.DataField, "MonthPlanPCT", true) == 0)
                        boundCol.HeaderText = _["PHARMA_TargetingMonthControl_Lister_PotencialHeaderText"].ToString();
                    // The second plan column header switches between the Keppra and HiProduct
                    // texts depending on isALDERENCustomization.
                    if (string.Compare(boundCol.DataField, "MonthPlanKeppra", true) == 0)
                        boundCol.HeaderText = isALDERENCustomization ? _["PHARMA_TargetingMonthControl_Lister_KeppraHeaderText"].ToString() : _["PHARMA_TargetingMonthControl_Lister_HiProductHeaderText"].ToString();
                }
                if (templCol != null)
                {

                    if (string.Compare(templCol.HeaderText, "MonthPlanPCT", true) == 0)
                        templCol.HeaderText = _["PHARMA_TargetingMonthControl_Lister_PotencialHeaderText"].ToString();
                    if (string.Compare(templCol.HeaderText, "MonthPlanKeppra", true) == 0)
                        templCol.HeaderText = isALDERENCustomization ? _["PHARMA_TargetingMonthControl_Lister_KeppraHeaderText"].ToString() : _["PHARMA_TargetingMonthControl_Lister_HiProductHeaderText"].ToString();

                }

                #endregion
            }
            // Binding raises ItemDataBound for every row, and that handler reads the quarter flags
            // that SetQuarterSums set in GetSource.
            dgLister.DataSource = DataSrc;
            dgLister.DataBind();
        }

        /// <summary>
        /// Looks in every cell of the row at SuggestedIndex for a TextBox with the given ID. If
        /// several cells have one, the last box with non-blank text decides the result. A blank or
        /// missing box gives PlanMinValue, and text that int.Parse rejects also gives PlanMinValue.
        /// Numbers are clamped into the range PlanMinValue to PlanMaxValue: "1200" gives 1000 and "
        /// 7 " gives 7.
        /// </summary>
        private int GetTextBoxValue(int SuggestedIndex, string textBoxName)
        {
            System.Web.UI.WebControls.TextBox txt = null;
            int result = PlanMinValue;

            System.Web.UI.WebControls.DataGridItem dgItem = dgLister.Items[SuggestedIndex];

            foreach (System.Web.UI.WebControls.TableCell tc in dgItem.Cells)
            {
                txt = (System.Web.UI.WebControls.TextBox)tc.FindControl(textBoxName);
                if (txt != null)
                {
                    string val = txt.Text.Trim();
                    if (val.Length > 0)
                    {
                        try
                        {
                            result = int.Parse(val);
                            if (result > 0) result = result;
                            if (result < PlanMinValue)
                                result = PlanMinValue;
                            else if (result > PlanMaxValue)
                                result = PlanMaxValue;
                        }
                        catch
                        {
                            result = PlanMinValue;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same trimming, parsing and clamping to a box the caller has already found. A
        /// null box or blank text gives PlanMinValue.
        /// </summary>
        private int GetTextBoxValue(int SuggestedIndex, string textBoxName, System.Web.UI.WebControls.TextBox txtBox)
        {
            System.Web.UI.WebControls.TextBox txt = txtBox;
            int result = PlanMinValue;

            if (txt != null)
            {
                string val = txt.Text.Trim();
                if (val.Length > 0)
                {
                    try
                    {
                        result = int.Parse(val);
                        if (result > 0) result = result;
                        if (result < PlanMinValue)
                            result = PlanMinValue;
                        else if (result > PlanMaxValue)
                            result = PlanMaxValue;
                    }
                    catch
                    {
                        result = PlanMinValue;
                    }
                }
            }

            return result;
        }


        #region Lister
        /// <summary>
        /// Answers property lookups by lower-cased name. Both validator maximums are PlanMaxValue,
        /// and both messages fill the format text with the column name and PlanMaxValue. Any other
        /// name returns null.
        /// </summary>
        private object Lister_PropertyNotFound(object sender, Dorledex.Components.UserControls.SLC.SuperListingControlPropertyNotFoundEventArgs e)
        {
            string keppraHiProdutPlanName = (isALDERENCustomization) ? this._["PHARMA_TargetingMonthControl_Lister_KeppraHeaderText"].ToString() : this._["PHARMA_TargetingMonthControl_Lister_HiProductHeaderText"].ToString();

            switch (e.PropertyName.ToLower())
            {
                case "validatoritemmaxvaluepct":
                    return PlanMaxValue;
                case "validatoritemmaxvaluekeppra":
                    return PlanMaxValue;
                case "validatoritemmessagepct":
                    return string.Format(this._["PHARMA_TargetingMonthControl_Lister_FormatText"].ToString(), this._["PHARMA_TargetingMonthControl_Lister_PotencialHeaderText"].ToString(), PlanMaxValue);
                case "validatoritemmessagekeppra":
                    return string.Format(this._["PHARMA_TargetingMonthControl_Lister_FormatText"].ToString(), keppraHiProdutPlanName, PlanMaxValue);
            }
            return null;
        }

        /// <summary>
        /// Load has already rerun GetSource with the year posted back in the list, so rebinding
        /// here shows the newly selected year.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            BindControl();
        }

        /// <summary>
        /// Returns SuggestedIndex unchanged as the row index.
        /// </summary>
        private int Lister_Edit(object sender, int SuggestedIndex, Dorledex.Components.UserControls.SLC.SuperListingControlItemEventArgs e)
        {
            return SuggestedIndex;
        }

        /// <summary>
        /// Saves only for representatives; other users just get a rebind. The clamped values are
        /// read from the row's boxes. The month and doctor id come from the row's primary key
        /// string through the TargetingMonth helpers, and the year comes from the dropdown.
        /// </summary>
        private int Lister_Update(object sender, int SuggestedIndex, Dorledex.Components.UserControls.SLC.SuperListingControlItemEventArgs e)
        {
            if (ActualUserIsRepresentant)
            {
                System.Web.UI.WebControls.TextBox txt = null;
                System.Web.UI.WebControls.DataGridItem dgItem = dgLister.Items[SuggestedIndex];
                System.Web.UI.WebControls.TableCell tc = dgLister.Items[SuggestedIndex].Cells[1];
                txt = (System.Web.UI.WebControls.TextBox)dgLister.Items[SuggestedIndex].Cells[1].FindControl("txtPlanPCT");

                int val1 = GetTextBoxValue(SuggestedIndex, "txtPlanPCT");
                int val2 = GetTextBoxValue(SuggestedIndex, "txtPlanKeppra");
                int year = int.Parse(DropDownListYear.SelectedItem.Value);
                System.Guid idDoctor = TargetingMonth.GetIdDoctorFromPK(e.PrimaryKeyValue.ToString());
                int month = TargetingMonth.GetMonthFromPK(e.PrimaryKeyValue.ToString());
                TargetingServices.UpdateTargetingMonth(GetActualRepresentantId(), year, month, idDoctor, val1, val2); 
            }
            BindControl();
            return -1;
        }


        /// <summary>
        /// Reads the month from the text of the Month column. Text that int.Parse rejects, such as
        /// a header, leaves -1, so that row is not styled. Rows 1–12 get red plan cells when their
        /// quarter does not match, and lose the edit cell text for non-representatives. The month
        /// 100 row uses the year totals and loses the edit cell text for every user.
        /// </summary>
        private void Lister_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {


            if (MonthColumnIndex > -1)
            {

                string txt = e.Item.Cells[MonthColumnIndex].Text.Trim();
                int curMonth = -1;
                try
                {
                    curMonth = int.Parse(txt);
                }
                catch
                {
                }
                bool existRow = (curMonth >= 1 && curMonth <= 12);
                // Month 100 marks the year summary row, which SetQuarterSums does not add into any
                // quarter.
                bool quarterSum = curMonth == 100;
                if (existRow)
                {
                    if (TemplateColumnIndexPCT > -1 && SetPCTSumToRed(curMonth))
                        e.Item.Cells[TemplateColumnIndexPCT].ForeColor = System.Drawing.Color.Red;
                    if (TemplateColumnIndexKep > -1 && SetKeppraSumToRed(curMonth))
                        e.Item.Cells[TemplateColumnIndexKep].ForeColor = System.Drawing.Color.Red;
                    if (!ActualUserIsRepresentant && EditColumnIndex > 0)
                        e.Item.Cells[EditColumnIndex].Text = string.Empty;
                }
                else if (quarterSum)
                {
                    if (TemplateColumnIndexPCT > -1 && SetPCTSumToRed(curMonth))
                        e.Item.Cells[TemplateColumnIndexPCT].ForeColor = System.Drawing.Color.Red;
                    if (TemplateColumnIndexKep > -1 && SetKeppraSumToRed(curMonth))
                        e.Item.Cells[TemplateColumnIndexKep].ForeColor = System.Drawing.Color.Red;
                    if (EditColumnIndex > 0)
                        e.Item.Cells[EditColumnIndex].Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Rows loaded by the latest GetSource call in this request. They are not kept across
        /// postbacks, which is why Load reloads them on every request.
        /// </summary>
        private TargetingMonth[] DataSrc;

        /// <summary>
        /// Returns the rows already cached in this request without reloading them.
        /// </summary>
        private object Lister_RebindSLCByIDs(object sender, System.EventArgs e)
        {
            return DataSrc;
        }
        /// <summary>
        /// Reads the rows for the current user, the selected year and IdContact. It recomputes the
        /// quarter totals, labels and flags, then caches the rows for BindControl. It must run
        /// before any bind in the request, and it needs the year list to be filled.
        /// </summary>
        private void GetSource()
        {
            TargetingMonth[] res = null;

            int year = int.Parse(DropDownListYear.SelectedItem.Value);

            res = TargetingServices.GetTargetingMonth(GetActualRepresentantId(), year, this.IdContact);

            SetQuarterSums(res);

            DataSrc = res;
        }
        private object Lister_RebindSLC(object sender, System.EventArgs e)
        {
            return DataSrc;
        }
		#endregion

        /// <summary>
        /// InitializeComponent wires Load and the grid events before base.OnInit, so Page_Load and
        /// the grid handlers are attached for this request.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {

            InitializeComponent();

            base.OnInit(e);
            // The customization flag is read before the label texts that depend on it are set.
            isALDERENCustomization = Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.ALDEREN);

            LabelProductPlanText.Text = isALDERENCustomization ? this._["PHARMA_TargetingMonthControl_KeppraProdutPlanName"].ToString() : this._["PHARMA_TargetingMonthControl_HiProdutPlanName"].ToString();
            LabelPotencialPlanText.Text = this._["PHARMA_TargetingMonthControl_PotencialPlanName"].ToString();
            
        }

        /// <summary>
        /// Attaches the grid's edit, cancel, update and item-bound events to the dgLister handlers
        /// below, and the button click to btnSearch_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.dgLister.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgLister_EditCommand);
            this.dgLister.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgLister_Command);
            this.dgLister.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgLister_Cancel);
            this.dgLister.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgLister_Update);
            this.dgLister.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Lister_ItemDataBound);

        }

        /// <summary>
        /// Puts the clicked row into edit mode and rebinds it using the rows loaded during Load.
        /// </summary>
        private void dgLister_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // bind to grid
            dgLister.EditItemIndex = e.Item.ItemIndex;
            BindControl();
        }
        private void dgLister_Command(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
        }
        private void dgLister_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Leaves edit mode without saving and rebinds the rows loaded during Load.
            dgLister.EditItemIndex = -1;
            BindControl();
        }
        /// <summary>
        /// Values are read through GetTextBoxValue, so they are clamped into the plan range and
        /// unparsable text becomes PlanMinValue. The data is reloaded before rebinding so that the new sums and the
        /// red marks reflect the saved values.
        /// </summary>
        private void dgLister_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (ActualUserIsRepresentant)
            {
                System.Web.UI.WebControls.TextBox txt = null;

                // The boxes are looked up in fixed cells 1 and 3. Because of the cast, controls
                // with these IDs must be TextBoxes.
                txt = (System.Web.UI.WebControls.TextBox)e.Item.Cells[1].FindControl("txtPlanPCT");
                System.Web.UI.WebControls.TextBox txt2 = (System.Web.UI.WebControls.TextBox)e.Item.Cells[3].FindControl("txtPlanKeppra");

                int val1 = GetTextBoxValue(e.Item.ItemIndex, "txtPlanPCT", txt);
                int val2 = GetTextBoxValue(e.Item.ItemIndex, "txtPlanKeppra", txt2);

                int year = int.Parse(DropDownListYear.SelectedItem.Value);
                // The doctor id and month are parsed from the row's DataKeys entry, so the grid's
                // data key must hold the string the TargetingMonth helpers expect.
                System.Guid idDoctor = TargetingMonth.GetIdDoctorFromPK(dgLister.DataKeys[e.Item.ItemIndex].ToString());
                int month = TargetingMonth.GetMonthFromPK(dgLister.DataKeys[e.Item.ItemIndex].ToString());

                TargetingServices.UpdateTargetingMonth(GetActualRepresentantId(), year, month, idDoctor, val1, val2);
            }
            // Clears the TargetingDT session entry whether or not anything was saved.
            Session["TargetingDT"] = null;

            GetSource();
            dgLister.EditItemIndex = -1;
            BindControl();
        }
    }

}
