/*
 * Extends the regular-expression validator so that it checks a paired text box, rebuilds the text
 * of a paired label with a star marker, and wires the text box to client-side validation script.
 * On postbacks OnLoad computes validity without touching the labels. OnPreRender always computes
 * it again, then rebuilds the label children and CSS classes, writes client attributes and
 * registers the shared scripts. Render adds the client evaluation function name last.
 * AttachedLabel and TxtBox are plain fields, so they must be set before the load phase of every
 * request, and the validation step throws when either is null.
 */
using System;
using Talteria.CRM.Core.Localization;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace ASPNetPortal.Components.WebControls
{
	public class ValidationControl : RegularExpressionValidator
	{
		/// <summary>
		/// Created once per control with view state off, so its star text and tooltip come only
		/// from the current request; the same instance is added under the attached label on each
		/// rebuild.
		/// </summary>
		protected Label StarLabel = new Label();
		/// <summary>
		/// Defaults to a pattern that matches any text, so the pattern branch of the check runs
		/// unless this is set to null or empty.
		/// </summary>
		private string RegExp = ".*";            
		private bool _IsEmptyFieldValid = true;
		private Label Lb;
		private TextBox TBox;
		private string DefaultTxtBoxStyle;
		private string RegExpTxtBoxStyle;
		private string CorrectTxtBoxStyle;
		private string DefaultStStyle;
		private string RegExpStStyle;
		private string CorrectStStyle;        
		/// <summary>
		/// Script text placed directly before the blur evaluation call in the text box onblur
		/// attribute, so it needs its own closing semicolon; a missing entry is stored as an empty
		/// string on first read.
		/// </summary>
		public string BeforeOnBlur
		{
			get
			{
				if (this.ViewState["BeforeOnBlur"] == null)
					this.ViewState["BeforeOnBlur"] = "";
                    
				return this.ViewState["BeforeOnBlur"].ToString();
			}
			set
			{
				this.ViewState["BeforeOnBlur"] = value;
			}
		}
		/// <summary>
		/// Kept in view state; an empty value means no onchange attribute is written.
		/// </summary>
		public string OnChangeJSHandler
		{
			get
            {
                if (this.ViewState["__onChange"] == null)
                    return String.Empty;
                else 
                    return (string)this.ViewState["__onChange"];
            }
            set
            {
                this.ViewState["__onChange"] = value;
            }
		}

        public bool IsEmptyFieldValid
        {
            get { return _IsEmptyFieldValid; }
            set { _IsEmptyFieldValid = value; }
        }
        /// <summary>
        /// These references live in plain fields, not view state, so the page must assign them on
        /// every request.
        /// </summary>
        public Label AttachedLabel
        {
            get { return Lb; }
            set { Lb = value; }
        }

        public TextBox TxtBox
        {
            get { return TBox; }
            set { TBox = value; }
        }	

        public string DefaultStyle
        {
            get { return DefaultTxtBoxStyle; }
            set { DefaultTxtBoxStyle = value; }
        }


        private bool m_isTime=false;
        
        /// <summary>
        /// When true, the colon after a valid label is left empty and no onblur handler is written.
        /// </summary>
        public bool IsTime
        {
            get 
            {
                return m_isTime;
            }
            set 
            {
                m_isTime=value;
            }
        }

        #region Private Part!!! Don't touch
        /// <summary>
        /// Turns a failed result back into a pass when this validator or its direct parent is
        /// hidden. For example, IsValid false with Visible true and a visible parent stays false,
        /// while a hidden parent gives true. Only the direct parent is checked.
        /// </summary>
        private void Revalidate()
        {
            if (!base.IsValid)
            {
                base.IsValid = !Visible;
                base.IsValid |= (Parent != null && !Parent.Visible);
            }
        }

        /// <summary>
        /// On the first request only the hidden-control rule runs; on postbacks the value is
        /// checked without changing labels, and the label rebuild is left to prerender.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Revalidate();
            }else{
                this.ValidiateValues(false);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.StarLabel.Text="";
            this.StarLabel.EnableViewState=false;
            base.OnInit (e);
        }

        /// <summary>
        /// Sets base.IsValid from the text box and, when changeLabels is true, rebuilds the
        /// attached label's children and the CSS classes. Throws if the label or text box is unset.
        /// </summary>
        private void ValidiateValues(bool changeLabels)
        {
            Label lb=new Label();            
			Label semicolon = new Label();

            if (AttachedLabel == null)
                throw new Exception(@"Label control was not attached to the control in """+this.ClientID+@""".");

            if (TxtBox == null)
                throw new Exception(@"TextBox control was not attached to the control in """+this.ClientID+@""".");

            TxtBox.Attributes.Add("autocomplete","off");

            if (RegularExpression!= "" && RegularExpression!= null)
            {               
                base.ValidationExpression = RegularExpression;

                // Blank or whitespace-only input skips the pattern and takes IsEmptyFieldValid
                // instead.
                if (TxtBox.Text.Trim().Length == 0)
                {
                    base.IsValid = _IsEmptyFieldValid;
                }
                else
                {
                    base.Validate();
                }
            }
            else
            {
                // With no pattern, only emptiness is checked; a required empty field can still
                // pass through Revalidate when it is hidden.
                if(TxtBox.Text.Trim()!="")
                    base.IsValid=true;
                else
                    if(!_IsEmptyFieldValid)
                    {
                        base.IsValid=false;
                        Revalidate();
                    }
                    else
                        base.IsValid = true;
            }

            if (changeLabels)
            {
                if (!base.IsValid)
                {
					Page.Trace.Write("I am not valid :-)");
                    if (AttachedLabel != null)
                    {
						// The label text passes through the translator when non-empty, then loses
						// trailing colons and all stars if either sits past the first character.
						// For example, "Name*:" becomes "Name*" and then "Name".
						string ret = AttachedLabel.Text;
						if(ret!=String.Empty)
                            ret = Translator.ReturnLocString(AttachedLabel.Text);
						if(ret.IndexOf(":")>0)
							ret = ret.TrimEnd(':');
						if(ret.IndexOf("*")>0)
							ret = ret.Replace("*","");
						lb.Text = ret;
						ret = "*";
						StarLabel.Text = ret;
						StarLabel.ToolTip = Translator.ReturnLocString("WEBCONTROLS_ValidationControl_StarLabel_ToolTip");
						semicolon.Text = ":";
                        // The three children are added in the order text, star, colon, which makes
                        // up the visible label; the text and colon labels are new objects on each
                        // call, but the star is shared.
                        AttachedLabel.Controls.Add(lb);
                        AttachedLabel.Controls.Add(StarLabel);
						AttachedLabel.Controls.Add(semicolon);
                    }

                    // An invalid field's text box takes DefaultStyle, not RegExpErrorStyle.
                    if (DefaultStyle != null && DefaultStyle != "")
                        TxtBox.CssClass = DefaultStyle;

					if(AttachedLabel!=null && AttachedLabel.CssClass != null && AttachedLabel.CssClass != "")
					{
						lb.CssClass = AttachedLabel.CssClass;
						semicolon.CssClass = AttachedLabel.CssClass;

					}

                    if (DefaultStarStyle != null && DefaultStarStyle != "")
                        StarLabel.CssClass = DefaultStarStyle;
                }
                else
                {
					Page.Trace.Write("I am valid :-[");
                    if (AttachedLabel != null)
                    {
						string ret = AttachedLabel.Text;
						if(ret!=String.Empty)
                            ret = Translator.ReturnLocString(AttachedLabel.Text);
						if(ret.IndexOf(":")>0)
							ret = ret.TrimEnd(':');
						if(ret.IndexOf("*")>0)
							ret = ret.Replace("*","");
						lb.Text = ret;
						StarLabel.Text = "";
						StarLabel.ToolTip = Translator.ReturnLocString("WEBCONTROLS_ValidationControl_StarLabel_ToolTip");
						this.Page.Trace.Write(this.StarLabel.Text+" STAR");
						//if the datetimepicker then don't add semicolon
						if(!m_isTime)
							semicolon.Text = ":";
                        AttachedLabel.Controls.Add(lb);
						AttachedLabel.Controls.Add(StarLabel);
						AttachedLabel.Controls.Add(semicolon);

						if(AttachedLabel.CssClass != null && AttachedLabel.CssClass != "")	
						{
							lb.CssClass = AttachedLabel.CssClass;
							semicolon.CssClass = AttachedLabel.CssClass;
							StarLabel.CssClass = AttachedLabel.CssClass;
						}
                    }
                       
                    // Assigned even when CorrectStyle is null.
                    TxtBox.CssClass = this.CorrectStyle;
                }
            }
            // When ShowText is false both messages are cleared, so the validator shows nothing
            // itself and the xErrorMessage attribute written in prerender is empty too.
            if(!ShowText)
            {
                base.ErrorMessage = String.Empty;
                Text = String.Empty;
            }
            base.EnableClientScript=true;
        }

        /// <summary>
        /// OnPreRender
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            ValidiateValues(true);
            
            StarLabel.ID = this.StarLabel.ClientID;
            // These run after ValidiateValues, so on this request a null CorrectStyle has already
            // been assigned to the text box as null.
            if (this.CorrectStyle == null)
                this.CorrectStyle = "";
            if (this.RegExpErrorStyle == null)
                this.RegExpErrorStyle = "";
            if (this.DefaultStyle == null)
                this.DefaultStyle = "";

            if (this.CorrectStarStyle == null)
                this.CorrectStarStyle = "";
            if (this.RegExpStarStyle == null)
                this.RegExpStarStyle = "";
            if (this.DefaultStarStyle == null)
                this.DefaultStarStyle = "";

			if(!m_isTime)
				this.TxtBox.Attributes["onblur"] = "javascript:" + this.BeforeOnBlur + "OnBlurEvaluationFunction(document.getElementById('" + this.ClientID + "'));";
			this.TxtBox.Attributes["onLoadValidation"] = "javascript:OnLoadEvaluationFunction(document.getElementById('" + this.ClientID + "'));";
            if (OnChangeJSHandler != String.Empty)
			    this.TxtBox.Attributes["onchange"]="javascript:" + OnChangeJSHandler;
            RegisterControlScript();
            RegisterOnLoadValidation();
            // The ids, empty-field rule, pattern and message are written as attributes on the
            // validator element; the boolean is lowercased so it reads as a script literal.
            base.Attributes["xTextBoxId"] = TxtBox.ClientID;
            base.Attributes["xStarLabelId"] = StarLabel.ClientID;
            base.Attributes["xValidatorId"] = this.ClientID;
            base.Attributes["xIsEmptyFieldValid"] = IsEmptyFieldValid.ToString().ToLower();
            base.Attributes["xRegularExpression"] = RegularExpression;
            base.Attributes["xErrorMessage"] = base.ErrorMessage;
            //IsValid is set to true to avoid pop-up message when onsubmit="return false;"
            //message will also disappear after losing focus
            if (this.Visible && !base.IsValid && !Page.IsPostBack)
                base.IsValid = true;
            base.OnPreRender (e);
        }

        protected override void Render(HtmlTextWriter w)
        {
            // Added at render time, after prerender, so the evaluation function name is present on
            // every rendered validator.
            base.Attributes.Add("evaluationfunction", "ValidatorEvaluationFunction");
            base.Render(w);    
        }

        protected void RegisterOnLoadValidation()
        {
            // The fixed key means one startup call per page, however many validators are present.
            Page.RegisterStartupScript("onLoadValidationScript", 
                "<script language='javascript'>\nMakeOnLoadValidation();\n</script>");
        }

        protected void RegisterControlScript()
        {
            // bAlreadyAlerted is the inverse of ShowAlert. Because the block key is fixed, only
            // the first validator to register sets it for the whole page, and the ShowAlert values
            // of later validators are dropped.
            string Script="<script language='javascript'>\n"+
                          "var\tbAlreadyAlerted\t=\t"+(!this.ShowAlert).ToString().ToLower()+
                          ";\n</script>\r\n<script language='javascript' src='"+ASPNetPortal.Functions.GetCurrentFullURL+"/ClientScripts/ValidationScript.js'></script>";

			this.Page.RegisterClientScriptBlock("ValidationScripts",Script);
        }
        #endregion

        #region Public Part
        /// <summary>
        /// Copied into ValidationExpression only when non-empty, and always written out as the
        /// xRegularExpression attribute.
        /// </summary>
        public string RegularExpression
        {
            get { return RegExp; }
            set { RegExp = value; }
        }
        
        public bool ShowAlert
        {
            get
            {
                return _showAlert;
            }
            set
            {
                _showAlert=value;
            }
        }
        
        public bool ShowText
        {
            get
            {
                return _showText;
            }
            set
            {
                _showText = value;
            }
        }

        public string CorrectStyle
        {
            get { return CorrectTxtBoxStyle; }
            set { CorrectTxtBoxStyle = value; }
        }

        public string RegExpErrorStyle
        {
            get { return RegExpTxtBoxStyle; }
            set { RegExpTxtBoxStyle = value; }
        }

        public string DefaultStarStyle
        {
            get { return DefaultStStyle; }
            set { DefaultStStyle = value; }
        }
        
        public string RegExpStarStyle
        {
            get { return RegExpStStyle; }
            set { RegExpStStyle = value; }
        }

        public string CorrectStarStyle
        {
            get { return CorrectStStyle; }
            set { CorrectStStyle = value; }
        }

        private bool _showAlert=false;
        private bool _showText=true;
        #endregion
		
	}
}
