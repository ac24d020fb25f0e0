/*
 * Caches inform entities in a dictionary keyed by entity ID, loads them from the database on
 * Initialize, and writes every add, update or delete through InformDataBaseAccesser. It also hands
 * out the mail and HTTP managers and the error handlers. Initialize and Release do their work on a
 * new thread and report the outcome to the observer, so the entities may not be loaded yet when
 * Initialize returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// 通知コンポーネント。メールと HTTP の管理、エラーハンドラの登録、通知エンティティの保存を行う。
    /// エンティティはメモリに保持し、変更は InformDataBaseAccesser で DB に書く。
    /// </summary>
    public class InformComponent : IInformComponent, IComponentProcess
    {
        /// <summary>
        /// One key is used for all three registrations, so a repeated RegistSystemErrorHandler
        /// replaces this component's own handler rather than adding another.
        /// </summary>
        private const string HANDLERKEY = "SendMail";

        private readonly Dictionary<string, IInformErrorEventHandler> handlers = new Dictionary<string, IInformErrorEventHandler>();
        private readonly Dictionary<string, InformEntity> entities = new Dictionary<string, InformEntity>();
        private readonly object entityLock = new object();

        protected InformComponent()
        {
        }

        #region IComponentProcess
        public void Initialize(ISystemObserver observer)
        {
            new Thread(() => Run(observer, Init, "Initialize")).Start();
        }

        public void Release(ISystemObserver observer)
        {
            new Thread(() => Run(observer, Final, "Release")).Start();
        }

        /// <summary>
        /// Any exception from the work becomes an error event for the observer instead of escaping
        /// the thread; success is reported only after the work finishes.
        /// </summary>
        private static void Run(ISystemObserver observer, System.Action work, string name)
        {
            try
            {
                work();
                observer.SetEvent(new GaiaException(name + " Success", GaiaError.SUCCESS, GaiaLevel.INFO));
            }
            catch (Exception ex)
            {
                observer.SetEvent(new GaiaException(name + " Error", ex, GaiaError.OPERATIONEXCEPTION, GaiaLevel.Error));
            }
        }

        private void Init()
        {
            lock (entityLock)
            {
                // The cache is cleared and refilled under the lock, so readers see either the old
                // or the new contents; an entity that fails to deserialize stops the load, keeping
                // those read so far, and a repeated ID keeps the last one.
                entities.Clear();
                foreach (InformEntity entity in InformDataBaseAccesser.GetInstance().GetInformEntities().Select(Deserialize))
                {
                    entities[entity.EntrtyId] = entity;
                }
            }
            MailManager.GetInstance();
            HttpManager.GetInstance();
        }

        private void Final()
        {
            try
            {
                MailManager.GetInstance().Release();
                HttpManager.GetInstance().Release();
                InformDataBaseAccesser.Release();
            }
            finally
            {
                InformFactory.GetInstance().StopServer();
            }
        }
        #endregion

        #region IInformComponent
        public IHttpManager GetHttpManager()
        {
            return HttpManager.GetInstance();
        }

        public IMailManager GetMailManager()
        {
            return MailManager.GetInstance();
        }

        public bool RegistInformErrorEventHandler(string keyName, IInformErrorEventHandler handler)
        {
            // A null or empty key or a null handler is refused with false; an existing key is
            // overwritten.
            if (string.IsNullOrEmpty(keyName) || handler == null)
            {
                return false;
            }
            lock (handlers)
            {
                handlers[keyName] = handler;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 登録済みの通知エラーハンドラを返す。無ければメール送信ハンドラ
        /// </summary>
        public IInformErrorEventHandler GetHandler()
        {
            lock (handlers)
            {
                // With several handlers registered, whichever the dictionary enumerates first is
                // returned; the fallback is a new instance on each call and is not stored.
                return handlers.Values.FirstOrDefault() ?? new SendMailInformErrorEventHandler();
            }
        }

        /// <summary>
        /// DB サイズ超過を管理者へメールするハンドラを返す
        /// </summary>
        public IDBSizeExceedEventHandler GetDBSizeExceedHandler()
        {
            return new SendMailDbErrorEventHandler();
        }

        /// <summary>
        /// メール送信ハンドラを DB アクセス（DatabaseAccess）、アクセス制御（AccessControl）、通知（本コンポーネント）に登録する
        /// </summary>
        public void RegistSystemErrorHandler()
        {
            DatabaseAccessFactory.GetInstance().DatabaseAccess.RegistDBErrorEventHandler(HANDLERKEY, new SendMailDbErrorEventHandler());
            AccessControlFactory.GetInstance().GetComponent().RegistErrorEventHandler(HANDLERKEY, new SendMailAccessControlErrorEventHandler());
            RegistInformErrorEventHandler(HANDLERKEY, new SendMailInformErrorEventHandler());
        }

        #region 通知エンティティ
        public void AddInformEntity(InformEntity entity)
        {
            SaveInformEntity(entity);
        }

        public void UpdateInformEntity(InformEntity entity)
        {
            SaveInformEntity(entity);
        }

        private void SaveInformEntity(InformEntity entity)
        {
            lock (entityLock)
            {
                // The row is written before the cache, so if serializing or the database write
                // throws, the cached entity stays as it was; Add and Update share this path, so
                // both insert or replace.
                InformDataBaseAccesser.GetInstance().SetInformEntity(entity.EntrtyId, Serialize(entity));
                entities[entity.EntrtyId] = entity;
            }
        }

        public void DeleteInformEntity(string actionName)
        {
            lock (entityLock)
            {
                // Database first, then the cache, as in SaveInformEntity; an uncached ID leaves
                // the dictionary unchanged.
                InformDataBaseAccesser.GetInstance().DeleteInformEntity(actionName);
                entities.Remove(actionName);
            }
        }

        /// <summary>
        /// ID（actionName）のエンティティを返す。無ければ null
        /// </summary>
        public InformEntity GetInformEntity(string actionName)
        {
            lock (entityLock)
            {
                InformEntity entity;
                // The cached object itself is returned, so changing it alters what other callers
                // see, but the database sees the change only after UpdateInformEntity.
                return entities.TryGetValue(actionName, out entity) ? entity : null;
            }
        }

        public List<InformEntity> GetAllInformEntities()
        {
            lock (entityLock)
            {
                // The list is a snapshot taken under the lock, but it holds the same entity
                // objects as the cache.
                return entities.Values.ToList();
            }
        }

        private static string Serialize(InformEntity entity)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(InformEntity)).WriteObject(stream, entity);
                // Entities are stored as the serializer's XML text in UTF-8, which Deserialize
                // reads back with the same contract type.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static InformEntity Deserialize(string text)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
            {
                return (InformEntity)new DataContractSerializer(typeof(InformEntity)).ReadObject(stream);
            }
        }
        #endregion
    }
}
