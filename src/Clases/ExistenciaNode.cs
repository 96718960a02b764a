/*
 * Holds one row of the flat list that clsFunciones.ExistenciaData builds. ParentId -1 marks a
 * tblEncPedidos header row, and each line row carries its header's Id as ParentId.
 */
namespace RenmeNex.Clases
{
    class ExistenciaNode
    {
        public int Id { get; set; }
        public int ParentId { get; set; }

        public string Estatus { get; set; }
        public string Folio { get; set; }
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string Cliente { get; set; }
        public string Nombre { get; set; }
        public string Cambio { get; set; }
        public string Nota { get; set; }
        public string Direccion { get; set; }
        public string Repartidor { get; set; }
        public string Ref_Pago { get; set; }
    }
}
