/*
 * Hyperlink whose ImageUrl getter rewrites "~/images" to the current skin's images folder. The
 * stored value is left unchanged.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
    public class HyperLink : System.Web.UI.WebControls.HyperLink
    {
        public override string ImageUrl
        {
            get
            {
                return Dorledex.Functions.PatchImageUrl(base.ImageUrl);
            }
            set
            {
                base.ImageUrl = value;
            }
        }
    }
}
