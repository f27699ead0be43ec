namespace GarlaNia.DES
{
   /// <summary>
   /// This class determines the best way to represent
   /// information of DataTypeTextBoxes driven by dates or times from the multitude
   /// of global languages.  It references the CurrentCultureInfo for the
   /// Language setting.  It can also
   /// describe how to format them.
   /// </summary>
   public abstract class BaseDateAndTimeTextBoxesDESTypeConverter : BaseDTTBDESTypeConverter
   {
      /// <summary>
      /// Initializations
      /// </summary>
      public BaseDateAndTimeTextBoxesDESTypeConverter():base()
      {
      }


      /// <summary>
      /// This function returns a string explaining the expected format
      /// to the user.  It can be overridden in an inherited class
      /// to customize it.
      /// </summary>
      public abstract string DescribeFormat();

   }
}
