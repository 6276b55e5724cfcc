// Namespaces imported by 002 (JobTemplateLiteDto.cs); nothing in them is used.
namespace ProjectBase.Common
{
}

namespace ProjectBase.Common.Constants
{
}
