// Stand-in for the store plug-in's namespace, which the game only imports.
namespace Stores
{
}
