namespace Skola.ClassTransform
{
  using CSBase;
  using JalnoTro;
  using ReportingServices;
  using System.Windows;

  public enum TransformType
  {
    NoTransform,

    Move,

    Remove
  }
}
