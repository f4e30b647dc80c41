/*
 * HTML button that prints a window or frame when clicked, and optionally when the page loads. At
 * prerender it defaults the frame to "window" and sets onclick to call PrintButtonPrintPage with
 * the frame expression and the button. It then registers the shared print script under one fixed
 * key, so several buttons share one copy. When CallPrintOnLoad is set, it also registers a startup
 * script that calls the same function on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.Components.WebControls
{
	[
	ToolboxData("<{0}:PrintButton runat=server></{0}:PrintButton>")
	]
	public class PrintButton : System.Web.UI.HtmlControls.HtmlButton
	{
    /// <summary>
    /// A client-side JavaScript expression, not a quoted name: "window" prints the page, and
    /// something like "top.main" prints that frame. It is pasted into script unchanged.
    /// </summary>
    private string  _PrintingFrame=null;
    /// <summary>
    /// The on-load script is registered only when this is true.
    /// </summary>
    private bool    _callPrintOnLoad=false;

    public string PrintingFrame
    {
      get
      {
        return _PrintingFrame;
      }
      set
      {
        _PrintingFrame=value;
      }
    }

    public bool CallPrintOnLoad
    {
      get
      {
        return _callPrintOnLoad;
      }
      set
      {
        _callPrintOnLoad=value;
      }
    }

    /// <summary>
    /// The script sets flags for window.print, document.all and a Mac user agent, and uses them to
    /// choose between print paths. PrintButtonPrintPage always returns false, so the onclick
    /// cancels the button's default action. For another frame, it stores the clicked button in the
    /// global link and focuses it again after printing. When document.all is present without
    /// window.print and not on a Mac, it writes a zero-size object named WB and a VBScript
    /// vbPrintPage that calls WB.ExecWB.
    /// </summary>
    private void RegisterJSScript()
    {   
      // Java Script creation

      string sJScript=@"
        <SCRIPT Languege=""JavaScript"">
          <!--
            var da = (document.all) ? 1 : 0;
            var pr = (window.print) ? 1 : 0;
            var mac = (navigator.userAgent.indexOf('Mac') != -1); 

            function PrintButtonPrintPage(frame, arg) 
            {{
              if(frame)
              {{
                if(frame == window) 
                {{
                  PrintButtonPrintThis();
                }} 
                else 
                {{
                  link = arg; // a global variable 
                  PrintButtonPrintFrame(frame);
                }}
              }}
              else
              {{
                alert('Specified frame ' + frame + ' wasn\'t found.');
              }}
              return false;
            }}

            function PrintButtonPrintThis() 
            {{
              if (pr) 
              {{ // NS4, IE5
                window.print();
              }} 
              else if (da && !mac) 
              {{ // IE4 (Windows)
                vbPrintPage();
              }} 
              else 
              {{ // other browsers
                alert('Sorry, your browser doesn\'t support this feature.');
              }}
            }}

            function PrintButtonPrintFrame(frame) 
            {{
              if (pr && da) 
              {{ // IE5
                frame.focus();
                window.print();
                link.focus();
              }} 
              else if (pr) 
              {{ // NS4
                frame.print();
              }} 
              else if (da && !mac) 
              {{ // IE4 (Windows)
                frame.focus();
                setTimeout('vbPrintPage(); link.focus();', 100);
              }} 
              else 
              {{ // other browsers
                alert('Sorry, your browser doesn\'t support this feature.');
              }}
            }}

            if (da && !pr && !mac) with (document) 
            {{
              writeln('<OBJECT ID=""WB"" WIDTH=0 HEIGHT=0 CLASSID=""clsid:8856F961-340A-11D0-A96B-00C04FD705A2""></OBJECT>');
              writeln('<' + 'SCRIPT LANGUAGE=""VBScript"">');
              writeln('Sub window_onunload');
              writeln('  On Error Resume Next');
              writeln('  Set WB = nothing');
              writeln('End Sub');
              writeln('Sub vbPrintPage');
              writeln('  OLECMDID_PRINT = 6');
              writeln('  OLECMDEXECOPT_DONTPROMPTUSER = 2');
              writeln('  OLECMDEXECOPT_PROMPTUSER = 1');
              writeln('  On Error Resume Next');
              writeln('  WB.ExecWB OLECMDID_PRINT, OLECMDEXECOPT_DONTPROMPTUSER');
              writeln('End Sub');
              writeln('<' + '/SCRIPT>');
            }}
         // -->
        </SCRIPT>
      ";
      
      // The fixed key means only the first registration on a page is emitted.
      Page.RegisterClientScriptBlock("PrintButton", sJScript);
    }
    
    /// <summary>
    /// The key is fixed too. If two buttons set CallPrintOnLoad, only the first one to register
    /// gets an on-load print, using its own frame.
    /// </summary>
    private void RegisterOnLoadPrintScript()
    {
      if(_callPrintOnLoad)
      {
        string sJScript=@"
                        <script language=""JavaScript"">
                        <!--
                        window.attachEvent('onload', CallOnLoadPrint);

                        function CallOnLoadPrint()
                        {{                            
                          return PrintButtonPrintPage(" + _PrintingFrame + @",this);
                        }}                        
                        //-->
                        </script>";

        Page.RegisterStartupScript("OnLoadPrintScript", sJScript);
      }
    }

    /// <summary>
    /// A null or blank frame becomes "window". It must run before the onclick and on-load script
    /// are built.
    /// </summary>
    private void CheckEnteredProperties()
    {
      if(_PrintingFrame == null || _PrintingFrame.Trim().Length==0)
        _PrintingFrame = "window";
    }

    /// <summary>
    /// The order matters: the frame default first, then the onclick, then both scripts.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      CheckEnteredProperties();
      Attributes.Add("onclick","return PrintButtonPrintPage(" + _PrintingFrame + ",this);");
      RegisterJSScript();
      RegisterOnLoadPrintScript();
			base.OnPreRender(e);
		}
  }
}
