// The object-relational mapping namespaces that InvoicingServices names in its usings; no type of
// them is used, so they are declared empty.
namespace Ixleria.Torlafen.Dal.ObjectRelationalMapping.Mapping
{
}

namespace Ixleria.Torlafen.Dal.ObjectRelationalMapping.Query
{
}
