/*
 * A singleton that forwards both Load overloads to whatever loader SetLoader last stored; the
 * field starts null, so SetLoader must run before the first Load.
 */
using Common;
using UnityEngine;

namespace AppCore.Common
{
    public class ResourceLoader : Singleton<ResourceLoader>, IResourceLoader
    {
        private IResourceLoader loader;

        public T Load<T>(string assetPath) where T : UnityEngine.Object
        {
            return this.loader.Load<T>(assetPath);
        }

        public Object Load(string assetPath, System.Type typeInfo) {
            return this.loader.Load(assetPath, typeInfo);
        }

        public void SetLoader(IResourceLoader loader)
        {
            this.loader = loader;
        }
    }
}
