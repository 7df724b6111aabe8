namespace TelvoVio
{
    /// <summary>
    /// class has information if we show or hide header of result table
    /// and background of header result table
    /// </summary>
    public class ResultTableEventArgs : System.EventArgs 
    {

        #region Constructor
        /// <summary>
        /// constructor 
        /// </summary>
        public ResultTableEventArgs()
        { }
        #endregion Constructor
        #region Properties

        /// <summary>
        /// indicates the event type, show or hide result table header
        /// </summary>
        public TableEventType EventType { get; set; }

        /// <summary>
        /// indicate if we have to show, hide or show default result table header
        /// </summary>
        public HeaderVisibility ShowHeader { get; set; }

        /// <summary>
        /// indicate background of result table header
        /// </summary>
        public TableBackground Background { get; set; }
        #endregion Properties
    }

}
