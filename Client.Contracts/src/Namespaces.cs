// Namespaces that files of this part import but that hold no type the part uses.
namespace Client.Contracts.Model { }
