using System.IO.IsolatedStorage;
using System.Windows;
using System.Xml.Serialization;
using TelvoVio;
using WPF.Controls;

namespace VelvaRex
{
    /// <summary>
    /// Diese Werte entsprechen den WindowForms-Rückgabewerten des MessageBox-Fensters, 
    /// um später auf MessageBox.Show umsteigen zu können
    /// </summary>
    public enum RedMessageResult
    {
        /// <summary>
        /// Das Ergebnis konnte nicht ermittelt werden
        /// </summary>
        Nil = 0,
        /// <summary>
        /// Der Dialog wurde mit OK beendet
        /// </summary>
        Ok = 1,
        /// <summary>
        /// Der Dialog wurde mit Abbrechen beendet
        /// </summary>
        Cancel = 2
    }

    public static class MessageBox
    {
        /// <summary>
        /// Sagt, dass diese Funktion in der Freeware-Version nicht verfügbar ist (in der Sprache der Tooltips).
        /// </summary>
        public static void FreewareAlert()
        {
            if (Tools.ToolTipRegion == "German")
                System.Windows.MessageBox.Show("Diese Funktion ist in der Freeware-Version nicht verfügbar.", "Freeware");
            else
                System.Windows.MessageBox.Show("This function is not available in the freeware version.", "Freeware");
        }
    }
}
