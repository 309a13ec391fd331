// LottoNumberPanel imports this namespace (using TableTool;) but uses nothing from it. An empty
// namespace declaration is enough for that using directive to compile, so it holds no type.
namespace TableTool
{
}
