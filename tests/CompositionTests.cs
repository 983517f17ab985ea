/*
 * Checks that a Composer fills a ModelAdapter from assemblies found on disk. A copy of this
 * library, placed one folder below the root, is found only by a recursive search. An adapter
 * composed with no parts answers GetSsmUnit with null.
 */
using System;
using System.IO;
using Alredor.Ssm.Common.Types.Units;
using Alredor.Ssm.Runtime.Util.Composition;
using Alredor.Ssm.Runtime.Util.ModelAdapters;
using CommonLib;
using Xunit;

namespace Alredor.Ssm.Runtime.Util.Tests
{
    public class CompositionTests
    {
        /// <summary>
        /// Each call builds its own Composer and ModelAdapter, so the three compositions in the
        /// test share nothing.
        /// </summary>
        private static ModelAdapter ComposeFrom(string folder, bool recursive)
        {
            Composer composer = new Composer();
            composer.AddDirectory(folder, recursive);
            ModelAdapter model = new ModelAdapter();
            composer.Compose(model);
            return model;
        }

        [Fact]
        public void ComposesFromTheFoldersBelowADirectory()
        {
            // A fresh Guid folder keeps runs apart. File.Copy throws when its target exists, so
            // the copy must land in a plugins folder that is still empty.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string plugins = Directory.CreateDirectory(Path.Combine(root, "plugins")).FullName;
            string library = typeof(ModelAdapter).Assembly.Location;
            File.Copy(library, Path.Combine(plugins, Path.GetFileName(library)));
            try
            {
                Assert.IsType<SsmSite>(ComposeFrom(root, true).GetSsmUnit(new Site()));

                // Not recursive, or a folder that does not exist: no parts, and nothing thrown.
                Assert.Null(ComposeFrom(root, false).GetSsmUnit(new Site()));
                Assert.Null(ComposeFrom(Path.Combine(root, "missing"), true).GetSsmUnit(new Site()));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
