/*
 * Operation kind tag carried by the view-model callbacks in IViewModelBase.
 */
namespace CommonRegister.Enums
{
    internal enum EnumOperateType
    {
        None,
        Completed
    }
}
