/*
 * Uses the same stack-based reuse as the custom pool, but creates objects with the parameterless
 * constructor and runs no hooks. Init must be called first to create the stack and push initSize
 * new objects. These are pushed directly, so all of them are kept even when initSize exceeds
 * maxSize.
 */
using System;
using System.Collections.Generic;

namespace CALTAVIA.Pool
{
    /// <summary>
    /// 简单对象算法  没有任何回调
    /// </summary>
    public class SimplePool<T> : BasicPool<T> where T : class, new()
    {
        private int mInitSize;
        private int mMaxSize;
        private Stack<T> mObjs;
        public SimplePool(int initSize, int maxSize)
        {
            this.mInitSize = initSize;
            this.mMaxSize = maxSize;
        }

        protected override void OnInit()
        {
            mObjs = new Stack<T>(mInitSize);
            for (int i = 0; i < mInitSize; i++)
            {
                mObjs.Push(new T());
            }
        }

        protected override void OnShutdown()
        {
            mObjs.Clear();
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
                return mObjs.Pop();
            }
            return new T();
        }

        public override void Back(T obj)
        {
            if(ShutdownCalled)
            {
                throw new Exception("对象池已经关闭");
            }
            // When the pool is full, the returned object is silently dropped and the pool keeps no
            // reference to it.
            if(mObjs.Count < mMaxSize)
            {
                mObjs.Push(obj);
            }
        }
    }
}
