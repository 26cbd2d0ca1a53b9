// Namespace of the framework's events, imported by some panels.
namespace DraronexFramework.Events
{
}
