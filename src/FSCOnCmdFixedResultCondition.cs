namespace GarlaNia.DES
{
   /// <summary>
   /// The Condition used by FSCOnCommand when no Condition is provided.
   /// Its Result is set to true by the caller.
   /// </summary>
   internal class FSCOnCmdFixedResultCondition : FixedResultCondition
	{
      /// <summary>
      /// Returns 0 for this internal default condition.
      /// </summary>
      protected internal override int ProductLicense
      {
         get
         {
            return 0;
         }
      }


      /// <summary>
      /// Result is left for the caller to set.
      /// </summary>
      public FSCOnCmdFixedResultCondition()
      {
      }

    }
}
