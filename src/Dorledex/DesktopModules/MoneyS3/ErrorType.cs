/*
 * Internal severity levels, ranked from Debug at 0 up to Fatal at 4.
 */
namespace Dorledex.DesktopModules.MoneyS3
{
  internal enum ErrorType
  {
    Debug = 0,
    Info = 1,
    Warn = 2,
    Error = 3,
    Fatal = 4
  }
}
