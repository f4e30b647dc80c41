/*
 * Declares the handler signature for save notifications: a sender and plain EventArgs.
 */
namespace ASPNetPortal.DesktopModules.Activities
{
  using System;

  public delegate void EventSaveHandler(object sender, EventArgs e);
}
