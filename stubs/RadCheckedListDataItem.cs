// Stand-in for the item of a checked list in the Telerik WinForms control library, which no
// package registry here serves. It holds only the member that clsFunciones.Filtros uses.
namespace Telerik.WinControls.UI
{
    public class RadCheckedListDataItem
    {
        public string Text { get; set; }
    }
}
