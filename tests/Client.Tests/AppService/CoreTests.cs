/*
 * Checks four parts of AppService.Core. IoC.Get must pass its type and key to the host-set
 * GetInstance hook, and Singleton must hand out one instance. NotifyData must raise Value changes,
 * and raise nothing while IsNotifying is false. BindableCollection.AddRange must raise a single
 * Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using AppService.Core;
using Xunit;

namespace Client.Tests.AppService
{
    public class IoCTests
    {
        [Fact]
        public void GetGoesThroughTheHostsHookWithTheKey()
        {
            var asked = new List<Tuple<Type, string>>();
            // The hook records each request, so the test can see which type and key Get<string>
            // asked for.
            IoC.GetInstance = (type, key) =>
            {
                asked.Add(Tuple.Create(type, key));
                return "instance";
            };

            Assert.Equal("instance", IoC.Get<string>("key"));
            // Get<T> is expected to turn its generic argument into typeof(string) and pass the key
            // through unchanged.
            Assert.Equal(Tuple.Create(typeof(string), "key"), asked[0]);
        }
    }

    public class SingletonTests
    {
        public class Service : Singleton<Service>
        {
        }

        [Fact]
        public void GivesOneInstance()
        {
            // Same compares references, so both calls must return one object, not two equal ones.
            Assert.Same(Service.GetInstance(), Service.GetInstance());
        }
    }

    public class NotifyTests
    {
        [Fact]
        public void NotifyDataRaisesValueChange()
        {
            var data = new NotifyData<int>();
            var names = new List<string>();
            data.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            data.Value = 3;

            // One assignment is expected to give exactly one notification, named Value.
            Assert.Equal(new[] { "Value" }, names);
        }

        [Fact]
        public void PropertyChangedBaseRaisesNothingWhileNotNotifying()
        {
            // IsNotifying is set in the initializer, before the handler is subscribed and before
            // any write.
            var data = new NotifyData<int> { IsNotifying = false };
            var raised = 0;
            data.PropertyChanged += (s, e) => raised++;

            data.Value = 3;
            // Refresh is expected to be silent too while IsNotifying is false.
            data.Refresh();

            Assert.Equal(0, raised);
        }

        [Fact]
        public void BindableCollectionAddRangeRaisesOneReset()
        {
            var collection = new BindableCollection<int>();
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            collection.AddRange(new[] { 1, 2, 3 });

            Assert.Equal(new[] { 1, 2, 3 }, collection);
            // Three items must give one Reset, not three Add events; Assert.Single also fails on
            // any second event.
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }
    }
}
