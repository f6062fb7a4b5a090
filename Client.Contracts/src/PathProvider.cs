/*
 * Contract for a section Guid and two doubles, which chart renderers receive with every mouse and
 * key event.
 */
using System;

namespace Client.Contracts {
    public interface PathProvider {
        Guid SectionId {
            get;
        }
        double QuoteStub {
            get;
        }
        double ListComponent {
            get;
        }
    }
}
