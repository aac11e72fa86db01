/*
 * Builds, in the constructor, a map from each imported factory's engine type to a pair of
 * extensions: the first and the second instance. Extensions are looked up by instance or by age.
 * Age is compared by three version parts when both instances are Kaspersky or both are
 * BitDefender, and by a single version field otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    [Export(typeof(ExtensionProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ProcessExtensionProvider : ExtensionProvider
    {
        private Dictionary<EngineType, Tuple<Extension, Extension>> extensions;

        [ImportingConstructor]
        public ProcessExtensionProvider([ImportMany(typeof(EngineFactory))]IEnumerable<EngineFactory> newFactories)
        {            
            InitializeExtensions(newFactories);
        }

        private void InitializeExtensions(IEnumerable<EngineFactory> newFactories)
        {
            extensions = new Dictionary<EngineType, Tuple<Extension, Extension>>();

            foreach (var factory in newFactories)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "creating engine factory: {0}", System.Enum.GetName(typeof(EngineType), factory.Type));
                // Each factory is asked once, so callers share these instances. A second factory
                // with the same type overwrites the earlier pair.
                extensions[factory.Type] = new Tuple<Extension, Extension>(factory.GetFirstInstance(), factory.GetSecondInstance()); 
            }
        }

        public Extension GetFirstInstanceExtension(EngineType engineType)
        {
			if (extensions.ContainsKey(engineType))
			{
				return extensions[engineType].Item1;
			}
			// Any engine type with no factory throws.
			throw new ExtensionControllerException(engineType, "unknown engine type");
		}

        public Extension GetSecondInstanceExtension(EngineType engineType)
        {
			if (extensions.ContainsKey(engineType))
			{
				return extensions[engineType].Item2;
			}
			throw new ExtensionControllerException(engineType, "unknown engine type");
		}

        public Extension GetLatestExtension(EngineType engineType)
        {
			Extension firstInstance = GetFirstInstanceExtension(engineType);
            Extension secondInstance = GetSecondInstanceExtension(engineType);

            // On equal versions the first instance is not oldest, so `GetLatestExtension` returns
            // the first and `GetOldestExtension` the second.
            return IsFirstInstanceOldest(firstInstance, secondInstance) ? secondInstance : firstInstance;
		}

        public Extension GetOldestExtension(EngineType engineType)
        {
			Extension firstInstance = GetFirstInstanceExtension(engineType);
            Extension secondInstance = GetSecondInstanceExtension(engineType);

            return IsFirstInstanceOldest(firstInstance, secondInstance) ? firstInstance : secondInstance;
		}

		bool IsFirstInstanceOldest(Extension firstInstance, Extension secondInstance)
		{
            if (IsINCAV2Extension(firstInstance, secondInstance))
            {
                return IsFirstAvInstanceOldest(firstInstance, secondInstance);
            }
            else
            {
                // Strict comparison, so equal versions leave the first instance counted as not
                // oldest.
                return firstInstance.GetVersionInfo().version < secondInstance.GetVersionInfo().version;
            }
		}

        /// <summary>
        /// Compares c1, then c2, then c3. For example, first 2.1.5 against second 2.3.0: c1 ties
        /// and c2 gives 1 &lt; 3, so the first is oldest; fully equal versions return false.
        /// </summary>
        bool IsFirstAvInstanceOldest(Extension firstInstance, Extension secondInstance)
        {
			VersionInfo firstVersion = firstInstance.GetVersionInfo();
			VersionInfo secondVersion = secondInstance.GetVersionInfo();

			if (firstVersion.c1version > secondVersion.c1version) return false;
			if (secondVersion.c1version > firstVersion.c1version) return true;
			if (firstVersion.c2version > secondVersion.c2version) return false;
			if (secondVersion.c2version > firstVersion.c2version) return true;
			if (firstVersion.c3version > secondVersion.c3version) return false;
			if (secondVersion.c3version > firstVersion.c3version) return true;
			return false;
        }

        bool IsINCAV2Extension(Extension firstInstance, Extension secondInstance)
        {
            // Both instances must have the same type for the three-part comparison.
            return (firstInstance.Type == EngineType.Kaspersky && secondInstance.Type == EngineType.Kaspersky) ||
                (firstInstance.Type == EngineType.BitDefender && secondInstance.Type == EngineType.BitDefender);
        }
    }
}
