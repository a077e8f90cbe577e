// Namespaces that src files import but that hold none of their types. Wordfall is declared by
// PropertiesFile.
namespace LL {}
namespace MiscUI {}
namespace mygame {}
namespace MullPersistence {}
namespace JetpackUnity {}
