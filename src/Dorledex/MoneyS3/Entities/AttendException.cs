/*
 * An exception carrying only its type, with the default message.
 */
using System;
using Dorledex.MoneyS3.Entities;

namespace Dorledex.MoneyS3.Entities
{

  public class AttendException : Exception
  {
    public AttendException()
      : base()
    {
    }
  }
}
