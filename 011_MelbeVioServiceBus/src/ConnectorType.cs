/*
 * Lists the three connector kinds; Erp is zero and so the default.
 */
using Newtonsoft.Json;

public enum ConnectorType
{
    Erp,
    Apollo,
    Storex
}
