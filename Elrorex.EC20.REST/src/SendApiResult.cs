namespace Elrorex.EC20.Rest
{
   /// <summary>
   /// A mutable pair of a string and a flag; the constructor only seeds the two properties.
   /// </summary>
   internal class SendApiResult
   {
      public SendApiResult(string item1, bool item2)
      {
         this.Item1 = item1;
         this.Item2 = item2;
      }

      public string Item1 { get; set; }

      public bool Item2 { get; set; }
   }
}
