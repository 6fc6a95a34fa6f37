// Namespaces that the tests name in their usings, with no type of the game in them (an empty
// namespace of the game's assembly is not seen from here).
namespace Logic { }
namespace Store { }
namespace Store.Models { }
namespace Windows { }
