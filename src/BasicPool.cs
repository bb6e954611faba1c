namespace CALTAVIA.Pool
{
    /// <summary>
    /// 对象池接口定义
    /// </summary>
    public interface Pool<T> : PoolCore where T : class
    {
        /// <summary>
        /// Callers must call Init first; pools below throw here once Shutdown has run.
        /// </summary>
        T Get();
        void Back(T obj);
    }

    /// <summary>
    /// 内部使用的
    /// </summary>
    public interface PoolCore
    {
        bool ShutdownCalled { get; }
        void Init();
        void Shutdown();
    }

    /// <summary>
    /// 对象池的基础类
    /// </summary>
    public abstract class BasicPool<T> : Pool<T> where T : class
    {
        /// <summary>
        /// Volatile so a shutdown on one thread is seen by Get and Back on another; the pool is
        /// otherwise unsynchronized.
        /// </summary>
        private volatile bool mShutdownCalled;
        /// <summary>
        /// 是否已经关闭
        /// </summary>
        public bool ShutdownCalled { get { return mShutdownCalled; } }
        /// <summary>
        /// 初始化对象池
        /// </summary>
        public void Init()
        {
            // Clearing the flag before OnInit lets a shut-down pool be initialized again, and lets
            // OnInit call Back without throwing.
            mShutdownCalled = false;
            OnInit();
        }
        /// <summary>
        /// 关闭对象池
        /// </summary>
        public void Shutdown()
        {
            // Guard makes a second Shutdown a no-op, so OnShutdown runs once per Init.
            if(!mShutdownCalled)
            {
                mShutdownCalled = true;
                OnShutdown();
            }
        }
        /// <summary>
        /// 初始化回调
        /// </summary>
        protected virtual void OnInit() { }
        /// <summary>
        /// 关闭回调
        /// </summary>
        protected virtual void OnShutdown() { }
        /// <summary>
        /// 获取一个对象
        /// </summary>
        public abstract T Get();
        /// <summary>
        /// 归还一个对象
        /// </summary>
        public abstract void Back(T obj);
    }
}
