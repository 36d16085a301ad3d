// The project's Properties namespace, imported by RxCollEditor.cs; the library holds no typed settings or resources class.
namespace Jalrono.CoreNet.Properties
{
}
