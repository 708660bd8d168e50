/*
 * Runs view-model operations and reports each stage to views through Action callbacks, keeping all
 * state in ViewData. SyncRunWithEvents is the core of each step. It raises a started callback that
 * subscribers can use to cancel, runs the function, stores the result code and raises an ended
 * callback. SingleThreadRun sets the IsRunning flag under a lock on ViewData, so only one guarded
 * background run exists per view model, and it raises the result callback when that run ends.
 * RunSingleStepMethod wraps one step in such a run, and RunMultiStepMethod lets the method call
 * several steps. SyncRunList spreads the items of a step over thread-pool tasks, bounded by a
 * semaphore.
 */
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CommonRegister.ViewModels
{
    /// <summary>
    /// easy to implement methods operating in other threads.
    /// need call the protected method: SyncRunWithEvents,MultiThreadRun,RunSingleStepMethod,RunMultiStepMethod,SyncRunList
    /// </summary>
    class ProcessViewModelBase<viewDataType> : IViewModelBase where viewDataType:ViewDataBase
    {
        internal ProcessViewModelBase()
        {
            try
            {
                // The generic Activator call needs a public parameterless constructor. If it
                // throws, the error is only logged and ViewData stays null until SetViewData is
                // called.
                viewDataType data = Activator.CreateInstance<viewDataType>();
                if (data != null)
                    SetViewData(data);
            }
            catch (Exception ec)
            {
                LogHelper.WriteErrorLog("Create viewModel Instance exception:{0},type={1}", ec.Message, this.GetType());
            }
        }

        #region vm view suport
        /// <summary>
        /// viewModel view data, all information of view need save in this data.
        /// </summary>
        public viewDataType ViewData { get; protected set; }
        internal void SetViewData(viewDataType viewdata) => this.ViewData = viewdata;

        #endregion

        #region vm and view communication 
        /// <summary>
        /// viewModel communication event.
        /// </summary>
        public Action<EnumOperateType, EventArgs, ViewDataBase> VMActonCommunicate { get; set; }

        /// <summary>
        /// viewModel progress event.
        /// </summary>
        public Action<EnumOperateType, RunInfo, ViewDataBase> VMActionProgressUpdated { get; set; }

        /// <summary>
        /// viewModel return result event.
        /// </summary>
        public Action<EnumResultType, ViewDataBase> VMActionResult { get; set; }

        /// <summary>
        /// operate type changed event.
        /// </summary>
        public Action<EnumOperateType, VMArg<object, bool>, ViewDataBase> VMActionProcessStartedWithArg { get; set; }
        /// <summary>
        /// operation end event.
        /// </summary>
        public Action<EnumOperateType, ViewDataBase> VMActionProcessEnded { get; set; }
        #endregion
        #region Communicate and Event handler
        protected T2 OnVMCommunicate<T1, T2>(T1 para)
        {
            // Subscribers answer by writing ReturnObj on this shared arg. The caller gets whatever
            // value it holds after every subscriber has run.
            var arg = new VMArg<T1, T2>(para);
            VMActonCommunicate?.Invoke(ViewData.CurrentOperate, arg, ViewData);
            return arg.ReturnObj;
        }
        /// <summary>
        /// operate type change event handler
        /// </summary>
        protected int OnVMProcessStarted(EnumOperateType operateType, object arg = null)
        {
            // CurrentOperate is set before subscribers run, so they and later progress and ended
            // events see the new operation.
            ViewData.CurrentOperate = operateType;
            // ReturnObj starts true. Any subscriber that sets it false turns the start into
            // OPERATE_CANCELED; ViewControlBase does this when its hook throws.
            var startedArg = new VMArg<object, bool>(arg) { ReturnObj = true };
            LogHelper.WriteLog($"ViewModel Process Started: operate={operateType},type={this.GetType()}");
            this.VMActionProcessStartedWithArg?.Invoke(operateType, startedArg, ViewData);
            if (!startedArg.ReturnObj)
                return (int)EnumResult.OPERATE_CANCELED;
            else
                return 0;
        }
        /// <summary>
        /// progress event handler
        /// </summary>
        protected void OnVMProgressUpdated(RunInfo arg)
        {
            // Progress is dropped while IsRunning is false. Steps run outside SingleThreadRun
            // therefore report no progress.
            if (!ViewData.IsRunning)
                return;
            VMActionProgressUpdated?.Invoke(ViewData.CurrentOperate, arg, ViewData);
        }
        /// <summary>
        /// operate completed event handler
        /// </summary>
        protected void OnVMProcessComplete(int res)
        {
            ViewData.ResultValue = res;
            LogHelper.WriteLog($"ViewModel Process Completed: operate={ViewData.CurrentOperate},Result Code={res},Result Type={ViewData.ResultType},Class type={this.GetType()}");
            VMActionProcessEnded?.Invoke(ViewData.CurrentOperate, ViewData);
        }
        /// <summary>
        /// operation finish event handler
        /// </summary>
        protected void OnVMFinished()
        {
            // The return value of the start is ignored here, so the success end is raised even if
            // a subscriber refused Completed.
            this.OnVMProcessStarted(EnumOperateType.Completed);
            this.OnVMProcessComplete((int)EnumResult.OPERATE_SUCCEED);
        }
        /// <summary>
        /// operation result handler
        /// </summary>
        protected virtual void OnVMReturnResult()
        {
            VMActionResult?.Invoke(ViewData.ResultType, ViewData);
        }
        /// <summary>
        /// test if user want stop operation in progress.
        /// </summary>
        protected bool OnVMNeedStop()
        {
            // A stop request is turned into CANCELED. After that, and after any other non-zero
            // ResultValue, this keeps returning true.
            if (ViewData.IsStopping)
                ViewData.ResultValue = (int)EnumResult.CANCELED;
            return ViewData.ResultValue != 0;
        }
        #endregion

        #region run periodically function
        /// <summary>
        /// run method in calling thread.
        /// <param name="oper">operation type</param> 
        /// <param name="func">function</param>        
        /// <param name="arg">operation parament</param>
        /// </summary>
        protected int SyncRunWithEvents(EnumOperateType oper, Func<int> func, object arg = null,bool isMultiThread=false)
        {
            // Exceptions from the start subscribers or from func become EXCEPTION.
            // OnVMProcessComplete runs after either outcome, so ended subscribers get the code,
            // including OPERATE_CANCELED when func was skipped.
            int iret = 0;
            try
            {
                iret = OnVMProcessStarted(oper, arg);
                if (iret == 0 && func != null)
                {
                    iret = func();
                }
            }
            catch (Exception ec)
            {
                LogHelper.WriteErrorLog($"RunAction {oper} Exception:{ec.Message},type={this.GetType()}");
                iret = (int)EnumResult.EXCEPTION;
            }
            OnVMProcessComplete(iret);
            return iret;
        }
        /// <summary>
        /// run method in threadpool thread.
        /// </summary>
        /// <param name="oper">operation type</param>
        /// <param name="func">function</param>
        /// <param name="arg"> operation parament</param>
        protected void MultiThreadRun(EnumOperateType oper, Func<int> func, object arg = null)
        {
            // Nothing guards this against overlapping runs. The return code reaches only the ended
            // subscribers, not the result callback.
            Task.Factory.StartNew(() =>
            {
                SyncRunWithEvents(oper, func, arg,true);
            });
        }
        /// <summary>
        /// run method in threadpool thread, unless a method is running already.
        /// </summary>
        /// <param name="func"> operation function</param>
        private void SingleThreadRun( Func<int> func)
        {
            // The check and the flag are set together under a lock before the task starts, so a
            // second quick call is refused.
            lock (ViewData)
            {
                if (ViewData.IsRunning)
                {
                    // A refused call is only logged; the caller gets no result callback for it.
                    LogHelper.WriteLog("the method " + func.Method.Name + " of " + this.GetType().Name + " will not run.Because this is running now.");
                    return;
                }
                ViewData.IsRunning = true;
            }

            Task.Factory.StartNew(() =>
            {
                // These are reset inside the task, which clears a stop request left over from an
                // earlier run.
                ViewData.IsStopping = false;
                ViewData.ResultValue = (int)EnumResult.OPERATE_SUCCEED;
                int iret = (int)EnumResult.OPERATE_SUCCEED;
                try
                {
                    iret = func();
                }
                catch (Exception ec)
                {
                    LogHelper.WriteErrorLog("RunAction " + func.Method.Name + " Exception:" + ec.Message + ",type=" + this.GetType().Name);
                    iret = (int)EnumResult.EXCEPTION;
                }
                // IsRunning is cleared before the result is raised, so a result handler can start
                // the next run. A stop request made during the run turns any code into CANCELED.
                ViewData.IsRunning = false;
                if (ViewData.IsStopping) iret = (int)EnumResult.CANCELED;
                ViewData.IsStopping = false;
                ViewData.ResultValue = iret;
                // This is raised on the pool thread. Handlers that touch UI must marshal, as
                // ViewControlBase does.
                this.OnVMReturnResult();
            });
        }

        protected void RunSingleStepMethod(EnumOperateType operateType, Func<int> method)
        {
            // This gives one started/ended pair inside the guarded run, followed by one result
            // callback.
            SingleThreadRun(()=> {
                return SyncRunWithEvents(operateType, () => method());
            });
        }
        /// <summary>
        /// run MultiStep Method
        /// </summary>
        protected void RunMultiStepMethod(Func<int> method)
        {
            // No started or ended events are raised here. The method raises its own by calling
            // SyncRunWithEvents or SyncRunList for each step, and its return value becomes the
            // result.
            this.SingleThreadRun(() => method());
        }
        /// <summary>
        /// Runs funcRuni for indexes from totalCount-1 down to 0, with at most semaporeCount
        /// running at once, inside one started/ended pair. beforeDoneCount offsets progress. For
        /// example, with totalCount 10 and beforeDoneCount 5, the third success reports 8 done of
        /// 15. The method returns 0 unless a stop or a NoIntrust item set ivalue.
        /// </summary>
        protected int SyncRunList(EnumOperateType opertype, int totalCount, Func<int, int> funcRuni, int semaporeCount = 1, int beforeDoneCount = 0)
        {
            return this.SyncRunWithEvents(opertype, () =>
            {
                int ivalue = 0;
                int iSucceed = 0;
                if (totalCount > 0)
                {
                    int iRuned = 0;
                    AutoResetEvent eventDone = new AutoResetEvent(false);
                    // The semaphore is created with no free slots and then given all of them. A
                    // semaporeCount below 1 makes the Semaphore constructor throw, which
                    // SyncRunWithEvents turns into EXCEPTION.
                    Semaphore sema = new Semaphore(0, semaporeCount);
                    sema.Release(semaporeCount);
                    for (int i = totalCount - 1; i >= 0; i--)
                    {
                        int index = i;
                        // The calling thread blocks here until a slot is free, so the loop never
                        // starts more than semaporeCount tasks ahead.
                        sema.WaitOne();
                        if (this.OnVMNeedStop())
                            ivalue = ViewData.ResultValue;
                        // Before a break the slots of the items still running are taken back, so
                        // the method returns only after they have finished.
                        if (ivalue != 0)
                        {
                            // The loop already holds one slot from the wait above, so
                            // semaporeCount-1 more waits collect the rest. The Set then frees the
                            // final wait.
                            for (int k = 1; k < semaporeCount; k++) sema.WaitOne();
                            eventDone.Set();
                            break;
                        }
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                // An item that throws is logged only. It does not count as a
                                // success and does not stop the list.
                                int iRes = funcRuni(index);
                                if (iRes == (int)EnumResult.OPERATE_SUCCEED)
                                {
                                    Interlocked.Increment(ref iSucceed);
                                    int iDataCount = totalCount + beforeDoneCount;
                                    int iDataDone = iSucceed + beforeDoneCount;
                                    RunInfo info = new RunInfo(iRes, this, iDataDone, iDataCount);
                                    this.OnVMProgressUpdated(info);
                                }
                                else if (iRes == (int)EnumResultType.NoIntrust)
                                {
                                    ivalue = iRes;
                                }
                            }
                            catch (Exception ec)
                            {
                                LogHelper.WriteErrorLog($"SyncRunList {opertype} item {index} Exception:{ec.Message},type={this.GetType()}");
                            }
                            finally
                            {
                                sema.Release();
                                // The last item to finish signals completion after a one-second
                                // pause; it is the last to touch the semaphore.
                                if (Interlocked.Increment(ref iRuned) == totalCount)
                                {
                                    // The pause happens before the signal, so the list step ends
                                    // at least one second after its last item.
                                    Thread.Sleep(1000);
                                    eventDone.Set();
                                }
                            }
                        });
                    }
                    // Returns either when the last item finishes or when the early-break path sets
                    // the event.
                    eventDone.WaitOne();
                    sema.Dispose();
                    eventDone.Dispose();
                }
                // Even on an early stop this records the successes against totalCount. With
                // totalCount 0 nothing runs, and the step records 0 of 0 with code 0.
                ViewData.ResultInfo = new RunInfo(ivalue, this, iSucceed, totalCount);
                return ivalue;
            });
        }
        #endregion

        #region task function
        protected void StopInTask(Action act, bool isShowCancel)
        {
            // IsStopping is set only when isShowCancel is true; in that case the running operation
            // ends as CANCELED.
            if (isShowCancel)
                ViewData.IsStopping = true;
            // act runs on a pool thread, and any exception it throws is discarded.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    act?.Invoke();
                }
                catch
                {
                }
            });
        }
        #endregion
    }
}
