#pragma warning disable 1591

namespace Prisanor.RENNENEX.Common.dsBattlePlanTableAdapters {
    
    
    public class dsBattlePlan {
    }
}

#pragma warning restore 1591
