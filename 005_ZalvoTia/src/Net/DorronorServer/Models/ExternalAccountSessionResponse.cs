/*
 * Response listing session cookies, each with its name, value, domain, path, security flags,
 * SameSite mode and expiry.
 */
using System;
using System.Collections.Generic;

namespace ZalvoTia.Net.DorronorServer.Models;

public record ExternalAccountSessionResponse(List<CookieInfo> Cookies);

public record CookieInfo(
    string Name,
    string Value,
    string Domain,
    string Path,
    bool IsSecure,
    bool IsHttpOnly,
    string SameSite,
    DateTime Expires
);
