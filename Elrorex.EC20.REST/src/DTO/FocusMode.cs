namespace Elrorex.EC20.REST.DTO
{
   /// <summary>
   /// Focus modes numbered from one, so default zero matches no member.
   /// </summary>
   public enum FocusMode
   {
      Auto = 1,

      Manual,

      Onepush,

      Toggle
   }
}
