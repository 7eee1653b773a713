// Stand-in for Microsoft.Exchange.WebServices (the EWS managed API): no registry here serves it and there is no mail
// server. The program names its namespace in a using directive and uses none of its types, so the namespace holds
// only an internal marker.
namespace Microsoft.Exchange.WebServices.Data { internal static class NamespaceMarker { } }
