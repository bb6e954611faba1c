/*
 * Keeps a stack of reusable objects built by a caller-supplied factory, and runs optional hooks
 * when an object is handed out again, returned, or discarded. Init must run before Get or Back,
 * because it creates the stack and fills it by passing initSize new objects through Back. Get pops
 * the most recently returned object, or creates a fresh one when the stack is empty. Back stores
 * an object only while fewer than maxSize are held. Shutdown hands the stored objects to the
 * dispose hook and drops the stack.
 */
using CALTAVIA.Extensions;
using System;
using System.Collections.Generic;

namespace CALTAVIA.Pool
{
    /// <summary>
    /// 自定义对象池
    /// </summary>
    public sealed class CustomPool<T> : BasicPool<T> where T : class
    {
        private Func<T> mCreateFunc;
        private Action<T> mResetFunc;
        private Action<T> mBackFunc;
        private Action<T> mDisposeFunc;
        private int mInitSize;
        private int mMaxSize;
        private Stack<T> mObjs;
        /// <summary>
        /// 自定义对象池
        /// </summary>
        /// <param name="initSize">初始化的对象池大小</param>
        /// <param name="maxSize">对象池最大的值</param>
        /// <param name="createFunc">创建对象的方法</param>
        /// <param name="resetFunc">对象被重新使用的时候调用</param>
        /// <param name="backFunc">对象归还到对象池的时候调用</param>
        /// <param name="disposeFunc">如果对象池对象数量大于最大值的时候直接丢弃会调用的方法</param>
        public CustomPool(int initSize, int maxSize, Func<T> createFunc, Action<T> resetFunc = null, Action<T> backFunc = null, Action<T> disposeFunc = null)
        {
            this.mInitSize = initSize;
            this.mMaxSize = maxSize;
            this.mCreateFunc = createFunc;
            this.mResetFunc = resetFunc;
            this.mBackFunc = backFunc;
            this.mDisposeFunc = disposeFunc;
        }

        protected override void OnInit()
        {
            mObjs = new Stack<T>(mInitSize);
            for (int i = 0; i < mInitSize; i++)
            {
                // Going through Back means the back hook also runs on new objects, and any beyond
                // maxSize are disposed rather than kept; with initSize 5 and maxSize 3, three are
                // stored and two are disposed.
                Back(Create());
            }
        }

        protected override void OnShutdown()
        {
            mObjs.Stream().ForEach((i) =>
            {
                OnDispose(i);
            });
            mObjs.Clear();
            // From here on, Get and Back throw because ShutdownCalled is true, until Init builds a
            // new stack.
            mObjs = null;
        }

        public override T Get()
        {
            if(ShutdownCalled)
            {
                throw new Exception("对象池已经关闭");
            }
            if(mObjs.Count > 0)
            {
                T obj = mObjs.Pop();
                // The reset hook runs only on reused objects, never on ones freshly created below.
                OnReset(obj);
                return obj;
            }
            return Create();
        }

        public override void Back(T obj)
        {
            if(ShutdownCalled)
            {
                throw new Exception("对象池已经关闭");
            }
            // The back hook runs before the capacity check, so even an object about to be
            // discarded passes through it first.
            OnBack(obj);
            if(mObjs.Count < mMaxSize)
            {
                mObjs.Push(obj);
            }
            else
            {
                // The pool is full, so the object is not stored and the dispose hook is its last
                // call here.
                OnDispose(obj);
            }
        }

        private T Create()
        {
            return mCreateFunc();
        }
        private void OnReset(T obj)
        {
            if(mResetFunc.IsNotNull())
            {
                mResetFunc(obj);
            }
        }
        private void OnBack(T obj)
        {
            if(mBackFunc.IsNotNull())
            {
                mBackFunc(obj);
            }
        }
        private void OnDispose(T obj)
        {
            if(mDisposeFunc.IsNotNull())
            {
                mDisposeFunc(obj);
            }
        }
    }
}
