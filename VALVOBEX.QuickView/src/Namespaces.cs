// Namespaces that the program's files name in using directives.
namespace VALVOBEX.QuickView.Docking { }
namespace VALVOBEX.Labs { }
namespace VALVOBEX.GlobalUtils { }
