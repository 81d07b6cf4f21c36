namespace Elrorex.EC20.REST.DTO
{
   /// <summary>
   /// Zoom moves Tele and Wide plus Stop, numbered zero to two.
   /// </summary>
   public enum ZoomAction
   {
      Tele,

      Wide,
      Stop
   }
}
