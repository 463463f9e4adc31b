// Stand-in for LitJson: the game only imports the namespace.
namespace LitJson { }
