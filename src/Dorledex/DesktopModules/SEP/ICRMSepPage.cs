/*
 * Extends the page contract with a settable slot plus a read-only stage and project.
 */
namespace Dorledex.DesktopModules.SEP
{
  public interface ICRMSepPage : ASPNetPortal.ICRMWebPage
  {
    Dorledex.Projects.Entities.ISlot Slot { get; set; }

    Dorledex.Projects.Entities.IStage Stage { get; }

    Dorledex.Projects.Entities.IProject Project { get; }
  }
}
