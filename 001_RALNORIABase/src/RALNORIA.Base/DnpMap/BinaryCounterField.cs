/*
 * Enumerates twenty binary counter points, covering active and reactive import and export across
 * five tariffs, and tags each with its number as text and a readable label.
 */
using SMAH1.Attributes;


namespace RALNORIA.Base.DnpMap
{
    /// <summary>
    /// Members take the implicit values 0 to 19, so each value equals the number in its first
    /// attribute string; inserting or reordering members shifts every later value away from its
    /// string.
    /// </summary>
    public enum BinaryCounterField
    {
        /// <summary>
        /// Each group of five follows Total, Normal, Peak, Low, Off and starts at 0, 5, 10 or 15,
        /// so ReactiveImportLowTariff is 10 + 3 = 13.
        /// </summary>
        [Descriptions("0", "Active Import, Total Tariff")]
        ActiveImportTotalTariff,

        [Descriptions("1", "Active Import, Normal Tariff")]
        ActiveImportNormalTariff,

        [Descriptions("2", "Active Import, Peak Tariff")]
        ActiveImportPeakTariff,

        [Descriptions("3", "Active Import, Low Tariff")]
        ActiveImportLowTariff,

        [Descriptions("4", "Active Import, Off Tariff")]
        ActiveImportOffTariff,
        
        [Descriptions("5", "Active Export, Total Tariff")]
        ActiveExportTotalTariff,

        [Descriptions("6", "Active Export, Normal Tariff")]
        ActiveExportNormalTariff,

        [Descriptions("7", "Active Export, Peak Tariff")]
        ActiveExportPeakTariff,

        [Descriptions("8", "Active Export, Low Tariff")]
        ActiveExportLowTariff,

        [Descriptions("9", "Active Export, Off Tariff")]
        ActiveExportOffTariff,

        [Descriptions("10", "Reactive Import, Total Tariff")]
        ReactiveImportTotalTariff,

        [Descriptions("11", "Reactive Import, Normal Tariff")]
        ReactiveImportNormalTariff,

        [Descriptions("12", "Reactive Import, Peak Tariff")]
        ReactiveImportPeakTariff,

        [Descriptions("13", "Reactive Import, Low Tariff")]
        ReactiveImportLowTariff,

        [Descriptions("14", "Reactive Import, Off Tariff")]
        ReactiveImportOffTariff,
        
        [Descriptions("15", "Reactive Export, Total Tariff")]
        ReactiveExportTotalTariff,

        [Descriptions("16", "Reactive Export, Normal Tariff")]
        ReactiveExportNormalTariff,

        [Descriptions("17", "Reactive Export, Peak Tariff")]
        ReactiveExportPeakTariff,

        [Descriptions("18", "Reactive Export, Low Tariff")]
        ReactiveExportLowTariff,

        [Descriptions("19", "Reactive Export, Off Tariff")]
        ReactiveExportOffTariff,
    }
}
