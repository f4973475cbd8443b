// Stand-in for namespaces that the game's files import but use nothing from (the HOTween tweening library,
// SimpleJSON, and the Gii and Jm libraries): each exists so that its `using` compiles.
namespace Holoville.HOTween
{
	internal class Empty
	{
	}
}

namespace SimpleJSON
{
	internal class Empty
	{
	}
}

namespace Gii
{
	internal class Empty
	{
	}
}

namespace Jm
{
	internal class Empty
	{
	}
}
