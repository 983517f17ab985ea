/*
 * Builds MEF composition over a growing set of assembly catalogs. AddDirectory and AddAssembly
 * append AssemblyCatalogs to one shared AggregateCatalog. Compose then fills the imports of the
 * given attributed objects from everything added so far, so catalogs must be added before Compose
 * is called. Each failure is written to Trace and rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics;
using System.IO;
using System.Reflection;
namespace Alredor.Ssm.Runtime.Util.Composition
{
public class Composer
{
/// <summary>
/// Shared by every call, while each Compose builds a fresh container over it, so parts added after
/// a Compose are seen only by later Compose calls.
/// </summary>
private AggregateCatalog catalog;

public Composer()
{
            catalog = new AggregateCatalog();
}

public void Compose(params Object[] attributedParts)
{
try
{
// A new container per call means part instances created here are not reused across Compose calls.
CompositionContainer container = new CompositionContainer(catalog);
AttributedModelServices.ComposeParts(container, attributedParts);
}
catch (Exception ex)
{
Trace.WriteLine("[Composer]Exception in Compose()");
Trace.WriteLine(ex.Message);
Trace.WriteLine(ex.StackTrace);
                // A bare throw keeps the original stack trace for the caller.
                throw;
}
}

public void AddDirectory(string directoryPath, bool recursive)
{
try
{
DirectoryInfo info = new DirectoryInfo(directoryPath);
// A missing directory is only traced; the method returns without error and adds nothing.
if (!info.Exists)
{
Trace.WriteLine(string.Format("[Composer] Directory does not exist. {0}", directoryPath));
}
else
{
// Only files matching *.dll directly in this folder are taken; subfolders are handled by the
// recursion below.
FileSystemInfo[] files = info.GetFileSystemInfos("*.dll");
foreach (FileSystemInfo fsInfo in files)
{
// LoadFrom loads the file into the process. A file that is not a managed assembly throws here,
// which ends the whole scan through the catch below.
AssemblyCatalog asbCat = new AssemblyCatalog(Assembly.LoadFrom(fsInfo.FullName));
List<ComposablePartDefinition> list = new List<ComposablePartDefinition>();

foreach (ComposablePartDefinition pdef in asbCat.Parts)
{
list.Add(pdef);
}
catalog.Catalogs.Add(asbCat);
}

if (recursive)
                    {
foreach (string directoryName in Directory.GetDirectories(directoryPath))
{
// Each subdirectory repeats the whole scan, so for a tree a/b the DLLs of a are added before those
// of a/b.
AddDirectory(directoryName, recursive);
}
}
}
}
catch (Exception ex)
{
Trace.WriteLine(string.Format("[Composer]Exception in AddDirectory(). Directory Path {0}", directoryPath));
                throw;
}
}

public void AddAssembly(string assembly)
{
try
{
// AssemblyCatalog takes this string as the assembly's file path or code base and loads the
// assembly from it.
AssemblyCatalog cat = new AssemblyCatalog(assembly);
List<ComposablePartDefinition> list = new List<ComposablePartDefinition>();
foreach (ComposablePartDefinition def in cat.Parts)
{
list.Add(def);
}
catalog.Catalogs.Add(cat);
}
catch (Exception ex)
{
Trace.WriteLine(string.Format("[Composer]Exception in AddAssembly(). Assembly :{0}", assembly));
                throw;
}
}
}
}
