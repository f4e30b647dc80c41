namespace ASPNetPortal.Components.WebControls
{
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  
  /// <summary>
  /// Stored URLs stay raw, and PatchImageUrl is applied on every read. Setting src stores the same
  /// raw value as ImageUrl.
  /// </summary>
  public class Image : System.Web.UI.WebControls.Image
  {
		private string _alternateText = string.Empty ;

    public string src
    {
      get
      {
        return this.ImageUrl;
      }
      set
      {
        this.ImageUrl = value;
      }
    }

    public override string ImageUrl
    {
      get
      {
        return Dorledex.Functions.PatchImageUrl( base.ImageUrl );
      }
      set
      {
        base.ImageUrl = value ;       
      }
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares view state, attributes and style with the
    /// original.
    /// </summary>
    public Image Clone()
    {
      return (Image) MemberwiseClone();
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
				// Held in a field, not view state, so it must be set on every request. Use
				// AlternateTextNoTranslated to skip ReturnLocString.
				_alternateText = Talteria.CRM.Core.Localization.Translator.ReturnLocString(value) ;
			}
		}

  	/// <summary>
  	/// Sets the AlternateText of the presented Image without translating it
  	/// </summary>
		public string AlternateTextNoTranslated
		{
			set
			{
				_alternateText = value ;
			}
		}
	}
}
