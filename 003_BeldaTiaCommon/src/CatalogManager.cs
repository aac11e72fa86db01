/*
 * Keeps one process-wide MEF container, built on first use from every BeldaTia.*.dll in the folder
 * of the assembly that holds CatalogManager, and fills the imports of objects passed to
 * ComposeParts. Each compose runs under one lock, and the container is read only there, so the
 * lazy build also happens under that lock.
 */
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.IO;
using System.Linq;
using System.ComponentModel.Composition;

using BeldaTia.Common;


namespace BeldaTia.Common
{
	public class CatalogManager
	{
		private object compositionLock = new object();
		private static CatalogManager instance = new CatalogManager();
		private CompositionContainer container;

		public static CatalogManager Instance
		{
		    get { return instance; }
		}

		private CompositionContainer Container
		{
			get
			{
				if (container == null)
				{
					var aggregateCatalog = new AggregateCatalog();
					var dllFiles = Path.GetDirectoryName(Assembly.GetAssembly(typeof(CatalogManager)).Location);

					foreach (string dllFile in Directory.EnumerateFiles(dllFiles, "BeldaTia.*.dll"))
					{
						try
						{
							var catalog = new AssemblyCatalog(dllFile);
							// Assemblies that export no parts are left out. A file whose types
							// fail to load throws ReflectionTypeLoadException and is skipped,
							// while any other exception propagates out of the getter.
							if (catalog.Parts.ToList().Count > 0)
							{
								aggregateCatalog.Catalogs.Add(catalog);
							}
						}
						catch (ReflectionTypeLoadException) { }
					}

					// Passing true makes the container thread-safe.
					container = new CompositionContainer(aggregateCatalog, true);
				}

				return container;
			}
		}

		public void ComposeParts(params object[] attributedParts)
		{
			lock (compositionLock)
			{
				AttributedModelServices.ComposeParts(Container, attributedParts);
			}
		}

	}
}
