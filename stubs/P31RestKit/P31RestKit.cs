// Stand-in for Prime31's P31RestKit: the game only imports the namespace.
namespace P31RestKit { }
