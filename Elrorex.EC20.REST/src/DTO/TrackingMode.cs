namespace Elrorex.EC20.REST.DTO
{
   /// <summary>
   /// Tracking or Zone mode, with zero-valued Unknown as the default.
   /// </summary>
   public enum TrackingMode
   {
      Unknown,

      Tracking,

      Zone
   }
}
