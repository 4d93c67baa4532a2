namespace Nokia.Analytics.Internal.Logging
{
  internal static class LogCategoryUtils
  {
    #region Constants

    /// <summary>
    /// The number of characters to pad the label out to (for aesthetic purposes)
    /// </summary>
    public const int MAX_LENGTH = 10;

    #endregion

    #region Public Methods

    /// <summary>
    /// This method produces a short textual tag for the enumerated constant in question, 
    /// plus padding on the end so it's easy to generate log messages that are semi-aligned 
    /// for the overall logging experience.
    /// </summary>
    /// <param name="category">Category of the message</param>
    /// <returns>Textual tag for the category, padded to MAX_LENGTH characters.</returns>
    public static string ToString(LogCategory category)
    {
      // A category with no case keeps the empty string and comes out as MAX_LENGTH spaces.
      string categoryTag = string.Empty;

      switch (category)
      {
        case LogCategory.XXX:
          // The marker categories fill the whole MAX_LENGTH width with one repeated character.
          categoryTag = string.Empty.PadLeft(MAX_LENGTH, 'X');
          break;

        case LogCategory.BangBangBang:
          categoryTag = string.Empty.PadLeft(MAX_LENGTH, '!');
          break;

        case LogCategory.HashHashHash:
          categoryTag = string.Empty.PadLeft(MAX_LENGTH, '*');
          break;

        case LogCategory.Store:
          categoryTag = "STORE";
          break;

        case LogCategory.JsonStructure:
          categoryTag = "JSON_STRUC";
          break;

        case LogCategory.JsonPayload:
          categoryTag = "JSON_DATA";
          break;

        case LogCategory.APIInterface:
          categoryTag = "API";
          break;

        case LogCategory.APIValidation:
          categoryTag = "API_VAL";
          break;

        case LogCategory.Metrics:
          categoryTag = "METRICS";
          break;

        case LogCategory.TaskQueue:
          categoryTag = "TASK_QUE";
          break;

        case LogCategory.TaskFramework:
          categoryTag = "TASK_FW";
          break;

        case LogCategory.TaskObjects:
          categoryTag = "TASK_OBJ";
          break;

        case LogCategory.TaskQueueDump:
          // Tags are at most MAX_LENGTH (10) characters; "TASK_QDUMP" uses the full width, and a
          // longer tag would break the column alignment.
          categoryTag = "TASK_QDUMP";
          break;

        case LogCategory.WebRequests:
          categoryTag = "WEB_REQ";
          break;

        case LogCategory.WebOperations:
          categoryTag = "WEB_OP";
          break;

        case LogCategory.OTAConfig:
          categoryTag = "WEB_CFG";
          break;

        case LogCategory.HandleManager:
          categoryTag = "HANDLE_MGR";
          break;

        case LogCategory.ClientData:
          categoryTag = "CLI_DATA";
          break;

        case LogCategory.GlobalData:
          categoryTag = "GLB_DATA";
          break;

        case LogCategory.TestCode:
          categoryTag = "TEST_CODE";
          break;

        case LogCategory.TestCase:
          categoryTag = "TEST_CASE";
          break;

        case LogCategory.Migration:
          categoryTag = "MIGRATION";
          break;

        case LogCategory.Rules:
          categoryTag = "RULES";
          break;

        case LogCategory.BusinessLogic:
          categoryTag = "BUS_LOG";
          break;

        case LogCategory.PrivacyLogic:
          categoryTag = "PRIV_LOG";
          break;

        case LogCategory.PrivacyRegistry:
          categoryTag = "PRIV_REG";
          break;
          
        case LogCategory.Misc:
          categoryTag = "MISC";
          break;
      }

      // PadRight never truncates. For example, "API" becomes "API" plus 7 spaces, for 10
      // characters.
      categoryTag = categoryTag.PadRight(LogCategoryUtils.MAX_LENGTH, ' ');

      return (categoryTag);
    }
    #endregion
  }
}
