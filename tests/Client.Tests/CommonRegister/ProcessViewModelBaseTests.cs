/*
 * Checks that ProcessViewModelBase's RunMultiStepMethod refuses a second run while the first is
 * still pending, through a subclass that exposes it. It is in the LogHelper collection, so it
 * never runs alongside the LogHelper tests.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommonRegister.Models;
using CommonRegister.ViewModels;
using Xunit;

namespace Client.Tests.CommonRegister
{
    [Collection("LogHelper")]
    public class ProcessViewModelBaseTests
    {
        private class StepViewModel : ProcessViewModelBase<ViewDataBase>
        {
            public void Run(Func<int> method)
            {
                RunMultiStepMethod(method);
            }
        }

        [Fact]
        public async Task ASecondRunIsRefusedWhileTheFirstHasNotStarted()
        {
            var vm = new StepViewModel();
            var runs = 0;
            // The runs' tasks go to this exclusive scheduler, so neither starts before both calls
            // are made.
            var schedulers = new ConcurrentExclusiveSchedulerPair();
            await Task.Factory.StartNew(() =>
            {
                vm.Run(() => ++runs);
                vm.Run(() => ++runs);
            }, CancellationToken.None, TaskCreationOptions.None, schedulers.ExclusiveScheduler);
            // Complete stops the pair taking new work. Completion ends only after every queued
            // task, the runs included, has finished, so runs is final at the assert.
            schedulers.Complete();
            await schedulers.Completion;

            // Only the first method ran; the second is expected to be dropped, not queued.
            Assert.Equal(1, runs);
        }
    }
}
