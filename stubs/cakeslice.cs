// Stand-in for the cakeslice outline-effect plug-in: FactoryInstance names its namespace and uses
// none of its types.
namespace cakeslice
{
}
