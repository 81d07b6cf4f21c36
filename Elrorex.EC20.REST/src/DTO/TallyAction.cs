namespace Elrorex.EC20.REST.DTO
{
   /// <summary>
   /// Tally states with Unknown as zero, so unset values read Unknown.
   /// </summary>
   public enum TallyAction
   {
      Unknown,

      Off,

      Blink,

      On
   }
}
