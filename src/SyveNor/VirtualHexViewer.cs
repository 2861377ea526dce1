namespace SyveNor
{
}
