/*
 * Handler signatures for a listing control's events. Five return void. Four hand a value back to
 * the raiser: a string, an int index (two of them) or an object.
 */
namespace Dorledex.Components.UserControls
{
  using Dorledex.Components.UserControls.SLC;

  public delegate void SuperListingControlAdditionalItemInfoEventHandler(object sender, SuperListingControlAdditionalItemInfoEventArgs e);

  /// <summary>
  /// Receives the searched text and returns a string to the raiser.
  /// </summary>
  public delegate string SuperListingControlCustomSearchEventHandler(object sender, string SearchedString);

  /// <summary>
  /// Receives the suggested index with the item arguments and returns an int to the raiser.
  /// </summary>
  public delegate int SuperListingControlEditItemEventHandler(object sender, int SuggestedIndex, SuperListingControlItemEventArgs e);

  public delegate void SuperListingControlItemEventHandler(object sender, SuperListingControlItemEventArgs e);

  public delegate void SuperListingControlItemSelectionEventHandler(object sender, SuperListingControlItemSelectionEventArgs e);

  public delegate void SuperListingControlItemsDeleteEventHandler(object sender, SuperListingControlItemsDeleteEventArgs e);

  public delegate void SuperListingControlItemsSwapEventHandler(object sender, SuperListingControlItemsSwapEventArgs e);

  /// <summary>
  /// Returns an object to the raiser when a property is not found.
  /// </summary>
  public delegate object SuperListingControlPropertyNotFoundEventHandler(object sender, SuperListingControlPropertyNotFoundEventArgs e);

  public delegate int SuperListingControlUpdateItemEventHandler(object sender, int EditedIndex, SuperListingControlItemEventArgs e);
}
