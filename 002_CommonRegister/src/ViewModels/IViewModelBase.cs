/*
 * Callback slots a view model exposes for results, progress, completion, start with an argument
 * and other messages. Each carries the operation or result type and view data.
 */
using CommonRegister.Enums;
using CommonRegister.Models;
using System;

namespace CommonRegister.ViewModels
{
    internal interface IViewModelBase
    {
        Action<EnumResultType, ViewDataBase> VMActionResult { get; set; }
        Action<EnumOperateType, RunInfo, ViewDataBase> VMActionProgressUpdated { get; set; }
        Action<EnumOperateType, ViewDataBase> VMActionProcessEnded { get; set; }
        Action<EnumOperateType, VMArg<object, bool>, ViewDataBase> VMActionProcessStartedWithArg { get; set; }
        Action<EnumOperateType, EventArgs, ViewDataBase> VMActonCommunicate { get; set; }
    }
}
