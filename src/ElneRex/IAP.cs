// The in-app purchase namespace that cRemoteVariables.cs imports; nothing of it is used.
namespace ElneRex.IAP
{
}
