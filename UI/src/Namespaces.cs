// Namespaces the files name only in using lines; nothing is used from them.
namespace Common.MVC { }
namespace Common.Controllers { }
namespace Net.Protocal { }
namespace Logic { }
namespace Models.Enums { }
