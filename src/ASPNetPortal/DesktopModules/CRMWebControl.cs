/*
 * Renders a module as its toolbar followed by its content, with the content wrapped in one nested
 * div for each context header whose object is present, and each header written at most once per
 * request. OnLoad loads the ten header user controls into the first instance in the request that
 * has toolbar children. Flags in Context.Items share that load, and each header's rendered state,
 * across every instance in the request. Render opens the header divs in a fixed order, then the
 * content wrapper, renders Content, and closes the divs from the inside out. It uses locals that
 * record what this instance opened. Toolbar and Content must be set by the end of base.OnLoad, or
 * OnLoad throws before Render can run.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Dorledex.Components;

namespace ASPNetPortal.DesktopModules
{
    /// <summary>
    /// Wraps the page Content in nested header divs for each context object that is present
    /// (company, person, campaign, project and so on), under the Toolbar.
    /// </summary>
    public class CRMWebControl : Dorledex.Components.CRMBaseWebControl
    {
        /// <summary>
        /// Must be non-null once base.OnLoad returns. Render writes Toolbar first and before any
        /// header, and its child count decides whether any header or wrapper div is written at all.
        /// </summary>
        protected HtmlGenericControl Toolbar;
        protected HtmlGenericControl Content;
        /// <summary>
        /// These stay null unless this instance is the one that loads the headers in OnLoad. Render
        /// skips a null header, so other instances write no header divs but still write the content
        /// wrapper.
        /// </summary>
        protected Control FirmHeader;
        protected Control BOHeader;
        protected Control ServiceHeader;
        protected Control PersonHeader;
        protected Control CampHeader;
        protected Control CampContactHeader;
        protected Control ProjectHeader;
        protected Control StageHeader;
        protected Control SlotHeader;
        protected Control LeadsHeader;

        /// <summary>
        /// Virtual paths passed to Page.LoadControl. Each is loaded at most once per request, by
        /// the first instance whose toolbar has children.
        /// </summary>
        private static string FirmHeader_ascx = "~/ContextModules/FirmHeader.ascx";
        private static string BOHeader_ascx = "~/ContextModules/BOHeader.ascx";
        private static string ServiceHeader_ascx = "~/ContextModules/ServiceHeader.ascx";
        private static string PersonHeader_ascx = "~/ContextModules/PersonHeader.ascx";
        private static string CampHeader_ascx = "~/ContextModules/CampaignHeader.ascx";
        private static string CampContactHeader_ascx = "~/ContextModules/CampaignContactHeader.ascx";
        private static string ProjectHeader_ascx = "~/ContextModules/ProjectHeader.ascx";
        private static string StageHeader_ascx = "~/ContextModules/StageHeader.ascx";
        private static string SlotHeader_ascx = "~/ContextModules/SlotHeader.ascx";
        private static string LeadsHeader_ascx = "~/ContextModules/LeadsHeader.ascx";

        /// <summary>
        /// Flags stored in Context.Items are shared by every CRMWebControl in the same request.
        /// Only the first control loads and renders each header; the others skip it.
        /// </summary>
        protected bool WasOnLoad = false;

        /// <summary>
        /// Context.Items lasts for one request only, so every new request starts with this flag
        /// false.
        /// </summary>
        protected bool ControlsLoaded {
            get {
                // A missing entry reads as false. The cast assumes any stored value is a bool, and
                // the setter only ever stores a bool.
                var item = Context.Items["_ControlsLoaded"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set {
                Context.Items["_ControlsLoaded"] = value;
            }
           }

        /// <summary>
        /// Each header flag below follows the ControlsLoaded pattern with its own Context.Items
        /// key. True means some instance in this request has already opened and rendered that
        /// header's div.
        /// </summary>
        protected bool FirmHeaderRendered
        {
            get
            {
                var item = Context.Items["FirmHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["FirmHeaderRendered"] = value;
            }
        }

        protected bool PersonHeaderRendered
        {
            get
            {
                // The getter and setter must use exactly the same key string, character for
                // character. Otherwise the flag written at render time would never be read back
                // and the header could render twice.
                var item = Context.Items["PersonHeaderRendered "];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["PersonHeaderRendered "] = value;
            }
        }

        protected bool BOHeaderRendered
        {
            get
            {
                var item = Context.Items["BOHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["BOHeaderRendered"] = value;
            }
        }



        protected bool ServiceHeaderRendered
        {
            get
            {
                var item = Context.Items["ServiceHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["ServiceHeaderRendered"] = value;
            }
        }


        protected bool CampHeaderRendered
        {
            get
            {
                var item = Context.Items["CampHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["CampHeaderRendered"] = value;
            }
        }

        protected bool CampContactHeaderRendered
        {
            get
            {
                var item = Context.Items["CampContactHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["CampContactHeaderRendered"] = value;
            }
        }


        protected bool ProjectHeaderRendered
        {
            get
            {
                var item = Context.Items["ProjectHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["ProjectHeaderRendered"] = value;
            }
        }


        protected bool StageHeaderRendered
        {
            get
            {
                var item = Context.Items["StageHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["StageHeaderRendered"] = value;
            }
        }


        protected bool SlotHeaderRendered
        {
            get
            {
                var item = Context.Items["SlotHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["SlotHeaderRendered"] = value;
            }
        }


        protected bool LeadsHeaderRendered
        {
            get
            {
                // The key differs from the property name. As with every flag here, the getter and
                // setter keys must stay identical.
                var item = Context.Items["LeadsContactHeaderRendered"];
                if (item == null)
                    return false;
                else
                    return (bool)item;
            }
            set
            {
                Context.Items["LeadsContactHeaderRendered"] = value;
            }
        }


        /// <summary>
        /// True wraps Content in ContentBasic plus an inner ContentEdit div. False uses a single
        /// ContentInfo div. Render opens and closes according to this value, so it must not change
        /// between the two.
        /// </summary>
        protected bool renderContentEdit = true;

        /// <summary>
        /// Example: the first instance with toolbar children loads all ten headers and sets
        /// ControlsLoaded. A second instance sees the flag true and keeps its header fields null.
        /// If the first instance's toolbar is empty, loading passes to the next instance that has
        /// children.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base runs first, so the Toolbar and Content check below sees whatever the base
            // has set up.
            base.OnLoad(e);

            // Render writes both controls directly, so they must exist before rendering.
            if (Toolbar == null || Content == null)
                throw new Exception("Toolbar and Content are required in '" + GetType() + "'");

            // Headers are loaded once per request, and only when the toolbar has children. Other
            // instances keep null header fields and render no headers.
            if (!ControlsLoaded)
            {
                // An instance with an empty toolbar leaves ControlsLoaded false, so a later
                // instance in the same request can still load the headers.
                if (Toolbar.Controls.Count > 0)
                {
                    // The load order here does not set the output order. Render alone decides
                    // which div nests inside which.
                    FirmHeader = Page.LoadControl(FirmHeader_ascx);
                    PersonHeader = Page.LoadControl(PersonHeader_ascx);
                    BOHeader = Page.LoadControl(BOHeader_ascx);
                    ServiceHeader = Page.LoadControl(ServiceHeader_ascx);
                    CampHeader = Page.LoadControl(CampHeader_ascx);
                    CampContactHeader = Page.LoadControl(CampContactHeader_ascx);
                    ProjectHeader = Page.LoadControl(ProjectHeader_ascx);
                    StageHeader = Page.LoadControl(StageHeader_ascx);
                    SlotHeader = Page.LoadControl(SlotHeader_ascx);
                    LeadsHeader = Page.LoadControl(LeadsHeader_ascx);


                    // Adding the headers to Controls runs them through the page lifecycle. Output
                    // still comes only from the explicit RenderControl calls in Render, because
                    // Render does not call the base.
                    this.Controls.Add(FirmHeader);
                    this.Controls.Add(PersonHeader);
                    this.Controls.Add(BOHeader);
                    this.Controls.Add(ServiceHeader);
                    this.Controls.Add(CampHeader);
                    this.Controls.Add(CampContactHeader);
                    this.Controls.Add(ProjectHeader);
                    this.Controls.Add(StageHeader);
                    this.Controls.Add(SlotHeader);
                    this.Controls.Add(LeadsHeader);

                    

                    // Set only after all ten controls are in this instance's Controls, so the flag
                    // means one instance in this request now holds every header.
                    ControlsLoaded = true;
                }
            }
        }

        /// <summary>
        /// Example: on a page that does not implement ICRMSepPage, with only Functions.Person and
        /// Functions.Camp non-null and renderContentEdit true, the output is the Toolbar, a
        /// PersonContent div, a CampaignContent div, a ContentBasic div, a ContentEdit div, then
        /// Content, followed by four end tags.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // These locals record which divs this instance opened. Closing is driven by them, not
            // by the per-request flags, so an instance closes only what it opened itself.
            bool renderedFirm = false, renderedPerson = false, renderedBO = false, renderedService = false, renderedCamp = false, renderedCampContact = false, renderedProject = false, renderedStage = false, renderedSlot = false, renderedLeads=false;

            //Toolbar
            Toolbar.RenderControl(writer);
            // Headers and content wrappers are written only when the toolbar has children, which
            // is the same condition OnLoad used to load them.
            if (Toolbar.Controls.Count != 0)
            {
                // Null on instances that did not load the headers. Those skip this block entirely.
                if (FirmHeader != null)
                {
                    // Visibility is set here at render time and tested again when closing. A
                    // header opened here is always visible at the close check.
                    FirmHeader.Visible = Dorledex.Components.Functions.HQ != null;

                    // The request flag keeps a header from being written twice in one request. The
                    // local then records that this instance owes one closing tag for it.
                    if (FirmHeader.Visible && !FirmHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "CompanyContent");
                        // The div stays open. It encloses every later header and the Content, and
                        // is closed after Content is rendered.
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        FirmHeader.RenderControl(writer);
                        FirmHeaderRendered = true;
                        renderedFirm = true;
                    }
                }

                if (PersonHeader != null)
                {
                    // Same pattern as the company header. Visibility follows whether the matching
                    // Functions value is non-null, and the opened div stays open around everything
                    // written after it.
                    PersonHeader.Visible = Dorledex.Components.Functions.Person != null;

                    if (PersonHeader.Visible && !PersonHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "PersonContent");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        PersonHeader.RenderControl(writer);
                        PersonHeaderRendered = true;
                        renderedPerson = true;
                    }
                }

                if (BOHeader != null)
                {
                    // The BO, service and campaign headers below repeat this pattern, each keyed
                    // to its own Functions value and its own request flag.
                    BOHeader.Visible = Dorledex.Components.Functions.BO != null;

                    if (BOHeader.Visible && !BOHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "BOContent");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        BOHeader.RenderControl(writer);
                        BOHeaderRendered = true;
                        renderedBO = true;
                    }
                }

                if (ServiceHeader != null)
                {
                    ServiceHeader.Visible = Dorledex.Components.Functions.Resource != null;

                    if (ServiceHeader.Visible && !ServiceHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "ServiceContent");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        ServiceHeader.RenderControl(writer);
                        ServiceHeaderRendered = true;
                        renderedService = true;
                    }
                }


                if (CampHeader != null)
                {
                    CampHeader.Visible = Dorledex.Components.Functions.Camp != null;

                    if (CampHeader.Visible && !CampHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "CampaignContent");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        CampHeader.RenderControl(writer);
                        CampHeaderRendered = true;
                        renderedCamp = true;
                    }
                }

                // The leads div opens after the campaign div and before the campaign contact div,
                // so on output it sits between those two.
                if (LeadsHeader != null)
                {
                    LeadsHeader.Visible = Dorledex.Components.Functions.CCCamp != null;

                    if (LeadsHeader.Visible && !LeadsHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "LeadsContent");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        LeadsHeader.RenderControl(writer);
                       LeadsHeaderRendered = true;
                        renderedLeads = true;
                    }
                }
                if (CampContactHeader != null)
                {
                    // Last of the headers driven by Functions values. The remaining three depend
                    // on the page instead.
                    CampContactHeader.Visible = Dorledex.Components.Functions.CampContact != null;

                    if (CampContactHeader.Visible && !CampContactHeaderRendered)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "CampaignContactContent");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        CampContactHeader.RenderControl(writer);
                        CampContactHeaderRendered = true;
                        renderedCampContact = true;
                    }
                }

                // Stays null when the page does not implement ICRMSepPage, which is what skips the
                // next block.
                Dorledex.DesktopModules.SEP.ICRMSepPage sepPage;
                
                // Project, stage and slot headers exist only on pages that implement ICRMSepPage.
                // On other pages these three stay closed.
                if ((sepPage = this.Page as Dorledex.DesktopModules.SEP.ICRMSepPage) != null)
                {

                    if (ProjectHeader != null)
                    {
                        // Visibility here comes from the page's own Project, Stage and Slot values
                        // rather than from Functions. If the page is not an ICRMSepPage, these
                        // headers keep whatever Visible value they already had.
                        ProjectHeader.Visible = sepPage.Project != null;

                        if (ProjectHeader.Visible && !ProjectHeaderRendered)
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ProjectContent");
                            writer.RenderBeginTag(HtmlTextWriterTag.Div);
                            ProjectHeader.RenderControl(writer);
                            ProjectHeaderRendered = true;
                            renderedProject = true;
                        }
                    }

                    if (StageHeader != null)
                    {
                        StageHeader.Visible = sepPage.Stage != null;

                        if (StageHeader.Visible && !StageHeaderRendered)
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, "StageContent");
                            writer.RenderBeginTag(HtmlTextWriterTag.Div);
                            StageHeader.RenderControl(writer);
                            StageHeaderRendered = true;
                            renderedStage = true;
                        }
                    }


                    if (SlotHeader != null)
                    {
                        SlotHeader.Visible = sepPage.Slot != null;

                        if (SlotHeader.Visible && !SlotHeaderRendered)
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, "SlotContent");
                            writer.RenderBeginTag(HtmlTextWriterTag.Div);
                            SlotHeader.RenderControl(writer);
                            SlotHeaderRendered = true;
                            renderedSlot = true;
                        }
                    }
                }

                // AddAttribute applies to the next RenderBeginTag, so the ContentEdit class goes
                // on the tag opened after the if/else.
                if (renderContentEdit)
                {
                    // Opens the outer wrapper. The AddAttribute after it belongs to the inner div
                    // opened after the if/else.
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "ContentBasic");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "ContentEdit");
                }
                else
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "ContentInfo");
                // Opens ContentEdit (inside ContentBasic) or ContentInfo. This div stays open
                // around Content until the closing block.
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }

            //Main page
            Content.RenderControl(writer);

            // Same condition as the opening block, so closes match opens. Each RenderEndTag pops
            // one open tag, so the number of closes must equal the number of divs opened above.
            if (Toolbar.Controls.Count != 0)
            {
                // The first end tag closes the innermost open div, which is ContentEdit when
                // renderContentEdit is true.
                if (renderContentEdit)
                {
                    writer.RenderEndTag();
                    writer.WriteLine("<!-- ContentBasic -->");
                }

                // Closes the remaining wrapper: ContentBasic when renderContentEdit is true,
                // ContentInfo otherwise. With renderContentEdit false this is the only wrapper
                // close.
                writer.RenderEndTag();
                writer.WriteLine("<!-- ContentEdit/ContentInfo -->");

                // Headers are closed roughly in reverse of the order they were opened, innermost
                // first.
                if (SlotHeader != null && SlotHeader.Visible)
                {
                    // Visible alone is not enough. An instance that found SlotHeaderRendered
                    // already true can have a visible header yet opened no div, so the local
                    // decides whether an end tag is owed.
                    if (renderedSlot)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- StageContent -->");
                    }
                }

                // Each RenderEndTag pops whatever div is innermost, so the order of these checks
                // only changes which marker comment follows which close. The count of closes is
                // what keeps the markup balanced.
                if (StageHeader != null && StageHeader.Visible)
                {
                    if (renderedStage)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- StageContent -->");
                    }
                }

                // The project check closes after stage and slot because, of the three page-driven
                // headers, the project header was opened first.
                if (ProjectHeader != null && ProjectHeader.Visible)
                {
                    if (renderedProject)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- ProjectContent -->");
                    }
                }

                // Opened after the leads and campaign divs, so it is closed before them here.
                if (CampContactHeader != null && CampContactHeader.Visible)
                {
                    if (renderedCampContact)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- CampaignContactContent -->");
                    }
                }



                // If renderedCamp is true, Functions.Camp was non-null at render time. Visible
                // still holds that value here because nothing changes it between the two blocks.
                if (CampHeader != null && CampHeader.Visible)
                {
                    if (renderedCamp)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- CampaignContent -->");
                    }
                }

                // Checked after the campaign close even though the leads div was opened inside the
                // campaign div. Since all of these are divs, the result is the same markup.
                if (LeadsHeader != null && LeadsHeader.Visible)
                {
                    if (renderedLeads)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- LeadsContent -->");
                    }
                }

                // Service, BO and person follow the same rule: close only when both Visible and
                // this instance's own flag are true.
                if (ServiceHeader != null && ServiceHeader.Visible)
                {
                    if (renderedService)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- ServiceContent -->");
                    }
                }

                if (BOHeader != null && BOHeader.Visible)
                {
                    if (renderedBO)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- BOContent -->");
                    }
                }

                // Second to last, since the person div was the second one opened.
                if (PersonHeader != null && PersonHeader.Visible)
                {
                    if (renderedPerson)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- PersonContent -->");
                    }
                }

                // The company div was opened first and encloses every other header and the
                // content, so it closes last as the outermost wrapper.
                if (FirmHeader != null && FirmHeader.Visible)
                {
                    if (renderedFirm)
                    {
                        writer.RenderEndTag();
                        writer.WriteLine("<!-- CompanyContent -->");
                    }
                }
            }
        }

        
    }
}
