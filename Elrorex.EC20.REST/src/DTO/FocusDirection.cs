namespace Elrorex.EC20.REST.DTO
{
   /// <summary>
   /// Three focus directions, Far, Near and Stop, numbered zero to two.
   /// </summary>
   public enum FocusDirection
   {
      Far,

      Near,

      Stop
   }
}
