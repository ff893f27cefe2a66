// Stand-in for the CAD application (host): tells the process's default application domain apart.
using System;

namespace OblaLio
{
    public static class AppDomainHelper
    {
        public static bool IsMainDomain(AppDomain domain)
        {
            if (domain == null) throw new ArgumentNullException("domain");
            return domain.IsDefaultAppDomain();
        }
    }
}
