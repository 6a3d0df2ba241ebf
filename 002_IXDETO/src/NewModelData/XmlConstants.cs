/*
 * Keeps the spelling of each XML name in one place as a string constant. XML names are
 * case-sensitive, so any document text must match these values exactly.
 */
namespace NewModelData
{
    /// <summary>
    /// The members are const, so their values are compiled into each caller, and changing one means
    /// every caller must be rebuilt.
    /// </summary>
    public static class XmlConstants
    {
        public const string TABLE_MODEL = "TableModel";
        public const string ROW = "Row";

        public const string LABEL = "Label";
        public const string BUTTON = "Button";
        public const string INPUT = "Input";
        public const string DROP_LIST = "DropList";

        public const string DEFAULT_VALUE = "DefaultValue";
        public const string INIT_VALUE = "InitValue";

        /// <summary>
        /// The value is spelled StandartValue, so a document that uses any other spelling will not
        /// match.
        /// </summary>
        public const string STANDART_VALUE = "StandartValue";
        public const string DEVIATION_VALUE = "DeviationValue";
        public const string DELTA_CHANGE_VALUE = "DeltaChangeValue";

        public const string ACTIONS = "Actions";
        public const string ACTION = "Action";

        public const string VALUES = "Values";
        public const string OTHER_VALUES = "OtherValues";
        public const string OTHER_VALUE = "OtherValue";

        public const string VOID = "Void";

        public const string TABLE_INFO = "TableInfo";
        public const string COORDINATES = "Coordinates";

        public const string LIST = "List";

        public const string WRONG_VALUE = "WrongValue";

        /// <summary>
        /// From here on the names are in lower camel case, unlike the PascalCase names above, and a
        /// document must follow the same case.
        /// </summary>
        public const string I = "i";
        public const string J = "j";

        public const string BACKGROUND_COLOR = "backgroundColor";
        public const string ERROR_BACKGROUND_COLOR = "errorBackgroundColor";
        public const string ID = "id";
        public const string INPUT_TYPE = "inputType";
        public const string SCRIPT = "script";
        public const string METHOD = "method";

        public const string X = "x";
        public const string Y = "y";

        public const string AUTO_CHECK = "autoCheck";
        public const string AUTO_CHECK_BACKGROUND_CHANGE = "autoCheckBackgroundChange";
    }
}
