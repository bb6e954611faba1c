/*
 * Checks CustomPool and SimplePool through their callbacks, the object identities they hand out,
 * and a global construction count. The CustomPool factory gives each Item the next id and logs it,
 * so a test can assert the exact callback order. TakeLog drains that log between steps.
 * AssertLifeCycle runs one shutdown-and-reopen script against either pool type.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace CALTAVIA.Pool.Tests
{
    public class Item
    {
        /// <summary>
        /// Static and never reset, so it counts Items made by every test; the SimplePool test
        /// compares it against a snapshot it takes first.
        /// </summary>
        public static int Made;
        public int Id;
        public Item() { Made++; }
    }

    /// <summary>
    /// 一个类里的测试依次运行, 所以 Item.Made 的计数不会被别的测试打乱
    /// </summary>
    public class PoolTests
    {
        private readonly List<string> mLog = new List<string>();
        /// <summary>
        /// Ids run 1, 2, 3 in creation order, so log entries name the exact item involved.
        /// </summary>
        private int mNextId;

        private CustomPool<Item> NewCustomPool(int initSize, int maxSize)
        {
            return new CustomPool<Item>(initSize, maxSize,
                () => { Item item = new Item { Id = ++mNextId }; mLog.Add("create " + item.Id); return item; },
                (i) => mLog.Add("reset " + i.Id),
                (i) => mLog.Add("back " + i.Id),
                (i) => mLog.Add("dispose " + i.Id));
        }

        /// <summary>
        /// Copies the log before clearing it, so each assertion sees only the entries since the
        /// previous call.
        /// </summary>
        private List<string> TakeLog()
        {
            List<string> log = new List<string>(mLog);
            mLog.Clear();
            return log;
        }

        [Fact]
        public void CustomPoolRunsItsCallbacksFromInitToShutdown()
        {
            Pool<Item> pool = NewCustomPool(3, 2);
            pool.Init();
            // Init backs each item it creates; with initSize 3 and maxSize 2, item 3 does not fit
            // and is disposed.
            Assert.Equal(new[] { "create 1", "back 1", "create 2", "back 2", "create 3", "back 3", "dispose 3" }, TakeLog());

            Item a = pool.Get();
            Item b = pool.Get();
            Item c = pool.Get();
            // Items come out last-in first-out (2, then 1). Once the pool is empty, item 4 is
            // created and does not get a reset.
            Assert.Equal(new[] { "reset 2", "reset 1", "create 4" }, TakeLog());

            pool.Back(a);
            pool.Back(b);
            pool.Back(c);
            // Backing item 4 would put a third item in a pool that holds two, so it is disposed
            // right after its back callback.
            Assert.Equal(new[] { "back 2", "back 1", "back 4", "dispose 4" }, TakeLog());

            pool.Shutdown();
            Assert.Equal(new[] { "dispose 1", "dispose 2" }, TakeLog());
        }

        [Fact]
        public void CustomPoolWorksWithoutTheOptionalCallbacks()
        {
            CustomPool<Item> pool = new CustomPool<Item>(1, 1, () => new Item());
            pool.Init();
            Item a = pool.Get();
            Item b = pool.Get();
            pool.Back(a);
            pool.Back(b);
            // With maxSize 1, b does not fit when it is backed, so a is the item kept.
            Assert.Same(a, pool.Get());
            pool.Back(a);
            pool.Shutdown();
        }

        [Fact]
        public void SimplePoolFillsPastItsMaximumAndDropsWhatDoesNotFit()
        {
            SimplePool<Item> pool = new SimplePool<Item>(3, 2);
            int made = Item.Made;
            pool.Init();
            Item a = pool.Get();
            Item b = pool.Get();
            Item c = pool.Get();
            Assert.Equal(made + 3, Item.Made);

            pool.Back(a);
            pool.Back(b);
            pool.Back(c);
            Assert.Same(b, pool.Get());
            Assert.Same(a, pool.Get());
            Item fresh = pool.Get();
            Assert.NotSame(c, fresh);
            // c was dropped when it was backed, so the third Get has to construct a fourth Item.
            Assert.Equal(made + 4, Item.Made);
            pool.Shutdown();
        }

        [Fact]
        public void ShutdownClosesEitherPoolOnceAndInitOpensItAgain()
        {
            AssertLifeCycle(NewCustomPool(0, 1));
            AssertLifeCycle(new SimplePool<Item>(0, 1));
        }

        private static void AssertLifeCycle(Pool<Item> pool)
        {
            pool.Init();
            Item item = pool.Get();
            Assert.False(pool.ShutdownCalled);
            pool.Shutdown();
            Assert.True(pool.ShutdownCalled);
            Assert.Equal("对象池已经关闭", Assert.Throws<Exception>(() => pool.Get()).Message);
            Assert.Equal("对象池已经关闭", Assert.Throws<Exception>(() => pool.Back(item)).Message);
            // OnShutdown running again would meet the nulled stack and throw.
            pool.Shutdown();

            // Init after Shutdown reopens the pool and accepts an item taken out before the
            // shutdown.
            pool.Init();
            Assert.False(pool.ShutdownCalled);
            pool.Back(item);
            Assert.Same(item, pool.Get());
        }
    }
}
