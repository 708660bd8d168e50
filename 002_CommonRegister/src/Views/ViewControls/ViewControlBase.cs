/*
 * Provides a base UserControl that keeps a static, lock-guarded list of loaded views and wires
 * them to view-model callbacks. On Loaded a view joins the list and runs OnViewLoad and then
 * OnViewUpdateUI. On Unloaded it runs OnviewUnloaded and leaves the list. RunViewModelMethod
 * subscribes every loaded view to a view model's five callbacks, runs the action, and removes the
 * subscriptions when the result arrives. Each private handler forwards to an overridable hook and
 * logs exceptions. Progress and result are marshalled to the UI thread and skipped once the view
 * is unloaded.
 */
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.Models;
using CommonRegister.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CommonRegister.Views.ViewControls
{
    public class ViewControlBase : UserControl
    {
        #region global variable
        /// <summary>
        /// This list is static and shared by every subclass, so one view starting a view model
        /// reaches all loaded views.
        /// </summary>
        static readonly List<ViewControlBase> lstLoadedView = new List<ViewControlBase>();
        static readonly object lockobj = new object();
        #endregion
        public ViewControlBase()
        {
            Loaded += ViewsBase_Loaded;
            Unloaded += ViewsBase_Unloaded;
        }

        #region Base event.
        private void ViewsBase_Loaded(object sender, RoutedEventArgs e)
        {
            LogHelper.WriteLog($"View loaded.type={this.GetType()}");
            try
            {
                // The inner try means a failure in OnViewLoad is logged and OnViewUpdateUI still
                // runs.
                try
                {
                    lock (lockobj)
                    {
                        lstLoadedView.Add(this);
                    }
                    OnViewLoad();
                }
                catch (Exception ecp)
                {
                    LogHelper.WriteErrorLog("ViewsBase_Loaded.OnViewLoad() exception:{0},type={1}", ecp.Message, this.GetType());
                }
                OnViewUpdateUI();
            }
            catch (Exception ec)
            {
                LogHelper.WriteErrorLog("ViewsBase_Loaded exception:{0},type={1}", ec.Message, this.GetType());
            }
        }
        private void ViewsBase_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LogHelper.WriteLog($"View Unloaded.type={this.GetType()}");
                OnviewUnloaded();
            }
            catch (Exception ec)
            {
                LogHelper.WriteErrorLog("ViewsBase_UnLoaded exception:{0},type={1}", ec.Message, this.GetType());
            }
            finally
            {
                lock (lockobj)
                {
                    // This is done in finally, so the view leaves the list even when
                    // OnviewUnloaded throws.
                    lstLoadedView.Remove(this);
                }
            }
        }
        protected void CloseParentWindow()
        {
            this.Dispatcher.Invoke(() =>
            {
                // Window.GetWindow returns null when the control is not hosted in a Window.
                Window.GetWindow(this).Close();
            });
        }

        #endregion

        #region function for override
        /// <summary>
        /// function for override,and  be called after view loaded.
        /// </summary>
        protected virtual void OnViewLoad() { }
        /// <summary>
        /// function for override,and  be called when view is unloaded.
        /// </summary>
        protected virtual void OnviewUnloaded() { }
        /// <summary>
        /// function for override,and  be called when view need update UI.
        /// </summary>
        protected virtual void OnViewUpdateUI() { }
        /// <summary>
        /// function for override,and  be called when need start operation.
        /// </summary>
        internal virtual void OnViewStartOperate(EnumOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata) { }

        /// <summary>
        /// function for override,and  be called when need communicate.
        /// </summary>
        internal virtual void OnViewCommunicate(EnumOperateType operatetype, EventArgs obj, ViewDataBase viewdata) { }
        /// <summary>
        /// function for override,and  be called when progressing.
        /// </summary>
        internal virtual void OnViewUpdateProgress(EnumOperateType operateType, double percent, RunInfo progressInfo, ViewDataBase viewdata) { }
        /// <summary>
        /// function for override,and  be called when operate is done.
        /// </summary>
        internal virtual void OnViewProcessEnded(EnumOperateType operatetype, ViewDataBase viewData) { }

        /// <summary>
        /// function for override,and  be called when need shows operating result.
        /// </summary>
        internal virtual void OnViewShowResult(EnumResultType iresult, ViewDataBase operateResultInfo) { }

        #endregion

        #region event subscribe and unsubscribe
        internal void RunViewModelMethod(IViewModelBase vm, Action act)
        {
            try
            {
                // The views subscribed here are kept, so one that unloads before the result is
                // still unsubscribed.
                var subscribedViews = new List<ViewControlBase>();
                // This cleanup is added before any view's VMResult, so it runs first. The invoked
                // delegate is a snapshot taken at raise time, so every view still gets this result
                // once before the handlers are removed.
                vm.VMActionResult += (EnumResultType r, ViewDataBase o) =>
                {
                    lock (lockobj)
                    {
                        foreach (var item in subscribedViews)
                        {
                            item.UnSubscribeViewModel(vm);
                        }
                    }
                    // This clears every result handler, including this lambda and handlers added
                    // elsewhere, so the cleanup runs only once.
                    vm.VMActionResult = null;
                };
                lock (lockobj)
                {
                    // Only views loaded at this moment are subscribed. A view that loads later
                    // does not receive this run's callbacks.
                    foreach (var item in lstLoadedView)
                    {
                        item.SubscribeViewModel(vm);
                        subscribedViews.Add(item);
                    }
                }
                // If act throws, the error is logged and the subscriptions stay in place until a
                // result is raised.
                act.Invoke();
            }
            catch (Exception ec)
            {
                LogHelper.WriteErrorLog("RunViewModelMethod exception:{0},type={1}", ec.Message, this.GetType());
            }
        }
        internal void UnSubscribeViewModel(IViewModelBase vm)
        {
            if (vm != null)
            {
                vm.VMActionProgressUpdated -= VMProgressUpdate;
                vm.VMActonCommunicate -= VMCommunicate;
                vm.VMActionProcessStartedWithArg -= VMOperateTypeChanged;
                vm.VMActionProcessEnded -= VMProcessEnded;
                vm.VMActionResult -= VMResult;
            }

        }
        internal void SubscribeViewModel(IViewModelBase vm)
        {
            if (vm != null)
            {
                // Unsubscribing first keeps one copy of each handler when a view is subscribed
                // again. Removing a handler that is not attached does nothing.
                UnSubscribeViewModel(vm);
                vm.VMActionProgressUpdated += VMProgressUpdate;
                vm.VMActionResult += VMResult;
                vm.VMActonCommunicate += VMCommunicate;
                vm.VMActionProcessStartedWithArg += VMOperateTypeChanged;
                vm.VMActionProcessEnded += VMProcessEnded;
            }
        }
        #endregion
        #region event handler by viewModel
        private void VMOperateTypeChanged(EnumOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata)
        {
            try
            {
                LogHelper.WriteLog($"View received OperateTypeChanged,operate={operatetype},type={this.GetType()}");
                OnViewStartOperate(operatetype, arg, viewdata);
            }
            catch (Exception e)
            {
                // A hook that throws cancels the operation, because OnVMProcessStarted turns a
                // false ReturnObj into OPERATE_CANCELED.
                arg.ReturnObj = false;
                LogHelper.WriteErrorLog("OnVMOperateTypeChanged exception:{0},type={1}", e.Message, this.GetType());
            }
        }
        private void VMCommunicate(EnumOperateType operatetype, EventArgs obj, ViewDataBase viewdata)
        {
            try
            {
                OnViewCommunicate(operatetype, obj, viewdata);
            }
            catch (Exception exc)
            {
                LogHelper.WriteErrorLog("OnVMRequestInfo exception:{0},type={1}", exc.Message, this.GetType());
            }
        }
        private void VMProgressUpdate(EnumOperateType operateType, RunInfo progressInfo, ViewDataBase viewdata)
        {
            // Invoke blocks the raising worker until the UI thread has handled the progress.
            this.Dispatcher.Invoke(() =>
            {
                try
                {
                    // A view that unloaded while still subscribed ignores the update.
                    if (!this.IsLoaded) return;
                    OnViewUpdateProgress(operateType, progressInfo.Percent, progressInfo, viewdata);
                }
                catch (Exception e)
                {
                    LogHelper.WriteErrorLog("OnVMProgressUpdate exception:{0},type={1}", e.Message, this.GetType());
                }
            });
        }
        private void VMProcessEnded(EnumOperateType operatetype, ViewDataBase viewData)
        {
            try
            {
                // This is not marshalled, so overrides run on the raising thread and must dispatch
                // any UI work themselves.
                OnViewProcessEnded(operatetype, viewData);
            }
            catch (Exception e)
            {
                LogHelper.WriteErrorLog("OnVMProcessComplete exception:{0},type={1}", e.Message, this.GetType());
            }
        }
        private void VMResult(EnumResultType resultType, ViewDataBase viewData)
        {
            // The result is raised on a pool thread, so it is moved to the UI thread, and the
            // raiser waits for it.
            this.Dispatcher.Invoke(() =>
            {
                try
                {
                    if (!this.IsLoaded) return;
                    // viewData is not null-checked; a null value ends up in the catch and is only
                    // logged.
                    LogHelper.WriteLog($"View received VMResult,Current Operation={viewData.CurrentOperate}, Restult Type={resultType},type={this.GetType()}");
                    OnViewShowResult(resultType, viewData);
                }
                catch (Exception e)
                {
                    LogHelper.WriteErrorLog("OnVMResult exception:{0},type={1}", e.Message, this.GetType());
                }
            });
        }
        #endregion
    }
}
