/*
 * Two-value choice, Standard or Variable, numbered zero and one.
 */
namespace Elrorex.EC20.REST.DTO
{
   public enum ControlType
   {
      Standard,

      Variable
   }
}
