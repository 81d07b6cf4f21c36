namespace Elrorex.EC20.Rest
{
   /// <summary>
   /// The content of the device's answer and whether the request succeeded; the constructor only
   /// seeds the two properties.
   /// </summary>
   internal class SendApiResult
   {
      public SendApiResult(string content, bool success)
      {
         this.Content = content;
         this.Success = success;
      }

      public string Content { get; set; }

      public bool Success { get; set; }
   }
}
