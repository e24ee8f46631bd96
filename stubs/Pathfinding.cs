// Stand-in for the pathfinding asset's namespace, which a script names only in a using line.
namespace Pathfinding { }
