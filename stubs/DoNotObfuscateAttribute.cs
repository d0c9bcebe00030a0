// Stand-in for the obfuscator's attribute that keeps a type's names: it does nothing here.
namespace SmartAssembly.Attributes
{
    public class DoNotObfuscateAttribute : System.Attribute
    {
    }
}
