using Alredor.Ssm.Runtime.Util.Composition;
using Alredor.Ssm.Runtime.Util.EventAdapters;
using Alredor.Ssm.Runtime.Util.MediaAdaptors;
using Alredor.Ssm.Runtime.Util.ModelAdapters;

namespace Alredor.Ssm.Runtime.Util.Tests
{
    // The three adapters as a host composes them: the library's assembly added to a Composer.
    internal class Adapters
    {
        public ModelAdapter Model = new ModelAdapter();
        public EventAdapter Event = new EventAdapter();
        public MediaAdaptor Media = new MediaAdaptor();

        public Adapters()
        {
            Composer composer = new Composer();
            // Location is the path of the built library file, so the parts come from the same
            // assembly that these tests reference.
            composer.AddAssembly(typeof(ModelAdapter).Assembly.Location);
            composer.Compose(Model, Event, Media);
        }
    }
}
