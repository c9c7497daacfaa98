/*
 * Names three options: no change, move, or remove.
 */
namespace Skola.ClassTransform
{
  using JalnoTro;
  using System.Windows;

  public enum TransformType
  {
    NoTransform,

    Move,

    Remove
  }
}
