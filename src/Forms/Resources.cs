// The namespace of the original project's resource classes; the column editor's pieces import it.
namespace Resources
{
}
