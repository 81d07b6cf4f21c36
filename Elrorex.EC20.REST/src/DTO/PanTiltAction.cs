namespace Elrorex.EC20.REST.DTO
{
   /// <summary>
   /// Nine pan/tilt moves: four straight, four diagonal, then Stop as eight.
   /// </summary>
   public enum PanTiltAction
   {
      Up,

      Down,

      Left,

      Right,

      Upright,

      Downright,

      Upleft,

      Downleft,

      Stop
   }
}
