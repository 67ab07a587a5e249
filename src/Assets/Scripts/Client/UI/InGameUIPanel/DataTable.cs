// The in-game and result panels name `using DataTable;` for the data tables. The tables themselves
// (GaldeVioDataTable, DataTableType, the QData rows, eUIText) stand in the global namespace.
namespace DataTable
{
}
