/*
 * Declares GeoidModel and CsCsModel with no members or behavior of their own.
 */
namespace solvarix.core.formats.alrinor
{
  public class GeoidModel
  {
  }
  public class CsCsModel
  {
  }
}
