/*
 * Contract for a listing control's view state, client id, default sort, settings saving and
 * selection limit.
 */
namespace Dorledex.Components.UserControls.SLC
{
  public interface ISuperListingControlProperties
  {
    System.Web.UI.StateBag ViewState { get; set; }

    string ControlClientId { get; set; }

    string DefaultSortedField { get; set; }

    bool SaveCurrentSettings { get; set; }

    int MaximumOfSelectedItems { get; set; }
  }
}
