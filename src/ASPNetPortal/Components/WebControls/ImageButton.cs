/*
 * Image button that runs the stored URL through Dorledex.Functions.PatchImageUrl each time
 * ImageUrl is read. It keeps the alternate text in its own field, which is passed through
 * Translator.ReturnLocString when set.
 */
namespace ASPNetPortal.Components.WebControls
{
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  
  public class ImageButton : System.Web.UI.WebControls.ImageButton
	{
		/// <summary>
		/// The getter returns this field, which holds the translated text, not the raw value
		/// assigned.
		/// </summary>
		private string _alternateText = string.Empty ;

    public override string ImageUrl
    {
      get
      {
        return Dorledex.Functions.PatchImageUrl( base.ImageUrl );
      }
      set
      {
        base.ImageUrl = value;
      }
    }

  	/// <summary>
  	/// Gets and Sets the AlternateText of the presented Image
  	/// </summary>
		public override string AlternateText
		{
			get
			{
				return _alternateText ;
			}
			set
			{
				_alternateText = Talteria.CRM.Core.Localization.Translator.ReturnLocString(value) ;
			}
		}
	}
}
