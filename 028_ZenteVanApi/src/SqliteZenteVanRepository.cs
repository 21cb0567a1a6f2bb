/*
 * Keeps the licensing, billing and identity data behind the API in one SQLite file through Dapper,
 * and works out the values that need stored rows, such as usage windows, device places and offline
 * lease ends. Each public method opens its own connection. Methods that write several tables wrap
 * the writes in a transaction and commit it at the end. Shared SQL fragments and private helpers
 * are reused across the public operations: customer, product, plan and device upserts, policy
 * copying, superseding and audit rows. A static constructor sets Dapper's global mapping once,
 * before any query runs.
 */
using System.Data;
using System.Globalization;
using System.Text.Json;
using Dapper;
using Microsoft.Data.Sqlite;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Entitlements;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Api;

/// <summary>
/// IZenteVanRepository on one SQLite file (schema in Schema.sql). Every value goes in as a parameter.
/// Unknown ids throw KeyNotFoundException and refused changes InvalidOperationException; the host
/// answers them with 404 and 400.
/// </summary>
public sealed class SqliteZenteVanRepository : IZenteVanRepository
{
    private const string EffectiveGrant = "g.status = 1 AND g.starts_utc <= @now AND (g.ends_utc IS NULL OR g.ends_utc >= @now OR (g.grace_ends_utc IS NOT NULL AND g.grace_ends_utc >= @now))";
    /// <summary>
    /// Columns shared by the license lists. The fragment ends in a space so callers can append
    /// their own WHERE and ORDER BY. Plans come through a LEFT JOIN because grants without a plan,
    /// such as administrative ones, still need a row; their plan_name is null. active_device_count
    /// counts the grant's assignments that have a device and stored status 0.
    /// </summary>
    private const string LicenseSelect = @"SELECT g.id, g.customer_id, c.name AS customer_name, g.product_id, p.code AS product_code, p.name AS product_name,
        g.plan_id, pl.name AS plan_name, g.source, g.status, g.starts_utc, g.ends_utc, g.is_full_product_grant,
        (SELECT COUNT(*) FROM assignments a WHERE a.grant_id = g.id AND a.status = 0 AND a.device_id IS NOT NULL) AS active_device_count
        FROM grants g JOIN customers c ON c.id = g.customer_id JOIN products p ON p.id = g.product_id LEFT JOIN plans pl ON pl.id = g.plan_id ";
    /// <summary>
    /// Device rows reached through assignment, grant, customer and product, already limited to
    /// assignments with stored status 0, so callers append conditions that start with AND. A device
    /// appears once for each such assignment.
    /// </summary>
    private const string DeviceSelect = @"SELECT a.id AS assignment_id, a.grant_id, d.id AS device_id, c.id AS customer_id, c.name AS customer_name, p.name AS product_name,
        d.device_key, d.display_name, d.platform, d.first_registered_utc, d.last_seen_utc
        FROM assignments a JOIN devices d ON d.id = a.device_id JOIN grants g ON g.id = a.grant_id
        JOIN customers c ON c.id = g.customer_id JOIN products p ON p.id = g.product_id WHERE a.status = 0 ";
    /// <summary>
    /// The end used when a window or a grant has no end date: unbounded usage windows, subscription
    /// windows of open-ended grants, and offline leases of grants with neither an end nor a grace
    /// end.
    /// </summary>
    private static readonly DateTime Forever = new(9999, 12, 31, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Built once from the database path. Every call opens and disposes its own connection from it,
    /// so calls never share a connection.
    /// </summary>
    private readonly string connectionString;

    /// <summary>
    /// Runs once per process before the type is first used. These are Dapper's global settings, so
    /// they also apply to any other Dapper query in the same process.
    /// </summary>
    static SqliteZenteVanRepository()
    {
        // Lets snake_case columns such as starts_utc fill PascalCase properties such as StartsUtc
        // on typed queries. Dynamic rows keep the raw column names, which is why they are read as
        // row.starts_utc.
        DefaultTypeMap.MatchNamesWithUnderscores = true;
        // Every DateTime that Dapper reads into a typed result comes back marked as UTC.
        SqlMapper.AddTypeHandler(new UtcDateTimeHandler());
    }

    public SqliteZenteVanRepository(string databasePath)
    {
        // Only the data source is set, so every other connection option keeps its
        // Microsoft.Data.Sqlite default.
        connectionString = new SqliteConnectionStringBuilder { DataSource = databasePath }.ToString();
    }

    /// <summary>Creates the tables the first time the store is opened.</summary>
    public void EnsureSchema()
    {
        // The schema is read from an embedded resource under this exact name, so Schema.sql must
        // be compiled into this assembly under it.
        using var stream = typeof(SqliteZenteVanRepository).Assembly.GetManifestResourceStream("ZenteVan.Api.Schema.sql")!;
        using var reader = new StreamReader(stream);
        using var connection = Open();
        // The whole script runs as one command text; Microsoft.Data.Sqlite executes each statement
        // in it in turn.
        connection.Execute(reader.ReadToEnd());
    }

    /// <summary>Creates or resets a platform administrator (used by the create-administrator start command).</summary>
    public async Task<long> CreateAdministratorAsync(string userName, string displayName, string passwordHash)
    {
        using var c = Open();
        var now = DateTime.UtcNow;
        // Upserts on the normalized sign-in. A new name inserts an active super administrator with
        // a fresh user key and e-mail already marked verified. An existing name keeps its id, key
        // and display name, but gets the new hash, is reactivated and promoted, and has its
        // failure count and lockout cleared. RETURNING id gives the id in both cases. Example: "
        // Admin " is stored as user name "Admin" and normalized "ADMIN".
        return await c.ExecuteScalarAsync<long>(@"INSERT INTO users (user_key, user_name, normalized_sign_in, display_name, password_hash, is_active, is_super_admin, email_verified_utc, created_utc)
            VALUES (@key, @userName, @normalized, @displayName, @passwordHash, 1, 1, @now, @now)
            ON CONFLICT (normalized_sign_in) DO UPDATE SET password_hash = excluded.password_hash, is_active = 1, is_super_admin = 1, failed_sign_in_count = 0, lockout_end_utc = NULL
            RETURNING id", new { key = Guid.NewGuid().ToString("N"), userName = userName.Trim(), normalized = userName.Trim().ToUpperInvariant(), displayName, passwordHash, now });
    }

    public async Task<bool> IsReachableAsync()
    {
        using var c = Open();
        // A failure to open the file or to run the query throws rather than returning false.
        return await c.ExecuteScalarAsync<long>("SELECT 1") == 1;
    }

    private SqliteConnection Open()
    {
        // The caller owns the returned open connection and must dispose it.
        var connection = new SqliteConnection(connectionString);
        connection.Open();
        return connection;
    }

    // ---- entitlements -------------------------------------------------------------------------

    public async Task<EntitlementEvaluationSnapshot> LoadEvaluationAsync(EntitlementCheckRequest request, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // The static overload takes a connection, so ListLeasePoliciesAsync can run many
        // evaluations on the one connection it already holds.
        return await LoadEvaluationAsync(c, request, utcNow);
    }

    /// <summary>Null when the customer, product or entitlement is unknown; the engine reads that as not entitled.</summary>
    private static async Task<EntitlementEvaluationSnapshot> LoadEvaluationAsync(SqliteConnection c, EntitlementCheckRequest request, DateTime now)
    {
        // Keys are trimmed but otherwise matched exactly. A null key becomes a null parameter, and
        // "= NULL" matches no row in SQL, so the snapshot comes back null.
        var customer = await c.QuerySingleOrDefaultAsync<RhoCustomer>("SELECT * FROM customers WHERE external_key = @key", new { key = request.CustomerKey?.Trim() });
        var product = await c.QuerySingleOrDefaultAsync<RhoProduct>("SELECT * FROM products WHERE code = @code", new { code = request.ProductCode?.Trim() });
        if (customer is null || product is null) return null!;
        // Definition codes are unique only within a product, so the definition is looked up by
        // product and code together.
        var definition = await c.QuerySingleOrDefaultAsync<EntitlementDefinition>("SELECT * FROM entitlement_definitions WHERE product_id = @productId AND code = @code", new { productId = product.Id, code = request.EntitlementCode?.Trim() });
        if (definition is null) return null!;
        // Loads every grant of this customer and product that covers the whole product or carries
        // a value for this definition, whatever its status or dates. The engine receives this full
        // list, while only the effective subset below drives the policies and windows.
        var grants = (await c.QueryAsync<EntitlementGrant>(@"SELECT * FROM grants WHERE customer_id = @customerId AND product_id = @productId
            AND (is_full_product_grant = 1 OR id IN (SELECT grant_id FROM policy_values WHERE entitlement_definition_id = @definitionId))",
            new { customerId = customer.Id, productId = product.Id, definitionId = definition.Id })).ToList();
        // Uses the same date rules as EffectiveGrant: the grant has started by now, and has no
        // end, an end not yet passed, or a grace end not yet passed. A null GraceEndsUtc compares
        // as false, so it never keeps a grant alive. Example: a grant that ended an hour ago with
        // grace ending tomorrow is effective.
        var effective = grants.Where(grant => grant.Status == EntitlementGrantStatus.Active && grant.StartsUtc <= now
            && (grant.EndsUtc is null || grant.EndsUtc >= now || grant.GraceEndsUtc >= now)).ToList();
        // Only values from effective grants are loaded; a full-product grant with no value for
        // this definition adds none. Dapper expands the id array into a parameter list.
        var policies = (await c.QueryAsync<EntitlementPolicyValue>("SELECT * FROM policy_values WHERE entitlement_definition_id = @definitionId AND grant_id IN @ids",
            new { definitionId = definition.Id, ids = effective.Select(grant => grant.Id).ToArray() })).ToList();
        // Assignments are loaded for every matching grant, not only the effective ones.
        var assignments = (await c.QueryAsync<EntitlementAssignment>("SELECT * FROM assignments WHERE grant_id IN @ids",
            new { ids = grants.Select(grant => grant.Id).ToArray() })).ToList();
        var usage = new List<EntitlementUsageState>();
        // Keeps one policy per policy type: among values of the same type from all effective
        // grants, the highest Priority wins, and a tie keeps the first row returned. Example:
        // RateLimitPerDay values with priorities 0 and 10 give one usage state, from the
        // priority-10 value.
        foreach (var policy in policies.GroupBy(item => item.PolicyType).Select(group => group.OrderByDescending(item => item.Priority).First()))
        {
            // The counting window depends on this policy and, for subscription-period windows, on
            // the effective grants.
            var (starts, ends) = Window(policy, effective, now);
            var ids = new { customerId = customer.Id, productId = product.Id, definitionId = definition.Id, starts, ends, now };
            // Concurrent seats are held by open reservations only; committed usage does not keep a seat.
            var used = policy.PolicyType == EntitlementPolicyType.ConcurrentSessions ? 0m : await c.ExecuteScalarAsync<decimal>(@"SELECT COALESCE(SUM(quantity), 0) FROM usage_events
                WHERE customer_id = @customerId AND product_id = @productId AND entitlement_definition_id = @definitionId AND occurred_utc >= @starts AND occurred_utc < @ends", ids);
            // Open reservations (stored status 0) that have not expired count in full whatever the
            // window. A reservation made just before a window boundary therefore still counts
            // after it.
            var reserved = await c.ExecuteScalarAsync<decimal>(@"SELECT COALESCE(SUM(reserved_quantity), 0) FROM reservations
                WHERE customer_id = @customerId AND product_id = @productId AND entitlement_definition_id = @definitionId AND status = 0 AND expires_utc > @now", ids);
            usage.Add(new EntitlementUsageState(policy.PolicyType, starts, ends, used, reserved));
        }
        // A current subscription for this customer and product in the Suspended state sets the
        // flag, even when its grants are still active.
        var suspended = await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM subscriptions WHERE customer_id = @customerId AND product_id = @productId AND is_current = 1 AND status = @status",
            new { customerId = customer.Id, productId = product.Id, status = BillingSubscriptionStatus.Suspended }) > 0;
        return new EntitlementEvaluationSnapshot(customer, product, definition, grants, policies, assignments, usage, suspended);
    }

    /// <summary>The counting window of a usage policy at now; the end is exclusive.</summary>
    private static (DateTime Starts, DateTime Ends) Window(EntitlementPolicyValue policy, IReadOnlyList<EntitlementGrant> effective, DateTime now)
    {
        // The three rate-limit types always use a rolling window of their own length. Other types
        // roll only when the window type is Rolling and RollingWindowSeconds is positive;
        // otherwise they fall through to the calendar windows below.
        TimeSpan? rolling = policy.PolicyType switch
        {
            EntitlementPolicyType.RateLimitPerMinute => TimeSpan.FromMinutes(1),
            EntitlementPolicyType.RateLimitPerHour => TimeSpan.FromHours(1),
            EntitlementPolicyType.RateLimitPerDay => TimeSpan.FromDays(1),
            _ => policy.WindowType == EntitlementWindowType.Rolling && policy.RollingWindowSeconds > 0 ? TimeSpan.FromSeconds(policy.RollingWindowSeconds.Value) : null
        };
        // A rolling window ends one tick after now, so an event stamped exactly at now falls
        // inside the exclusive end. Example: RateLimitPerHour at 10:30 counts events from 09:30 up
        // to and including 10:30.
        if (rolling is not null) return (now - rolling.Value, now.AddTicks(1));
        // now.Date keeps the Kind of now, so SpecifyKind marks the midnight as UTC to match the
        // stored UTC times.
        var today = DateTime.SpecifyKind(now.Date, DateTimeKind.Utc);
        switch (policy.WindowType)
        {
            case EntitlementWindowType.CalendarDay: return (today, today.AddDays(1));
            case EntitlementWindowType.CalendarWeek:
                // Weeks start on Monday. DayOfWeek numbers Sunday as 0, so (day + 6) % 7 is the
                // number of days since Monday: Wednesday (3) gives 2 and Sunday (0) gives 6.
                var monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
                return (monday, monday.AddDays(7));
            case EntitlementWindowType.CalendarMonth:
                // Runs from midnight on the first of the month to the first of the next month;
                // AddMonths carries December into January of the next year.
                var first = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
                return (first, first.AddMonths(1));
            // Uses the effective grant that started last. An open-ended grant gives a window up to
            // Forever, and with no effective grant the default arm applies.
            case EntitlementWindowType.SubscriptionPeriod when effective.Count > 0:
                var grant = effective.OrderByDescending(item => item.StartsUtc).First();
                return (grant.StartsUtc, grant.EndsUtc ?? Forever);
            // Any other window type, including a subscription period with no effective grant,
            // counts all usage ever recorded.
            default: return (DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc), Forever);
        }
    }

    public async Task<EntitlementReservationResult?> FindReservationAsync(string customerKey, string productCode, string idempotencyKey, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Finds an earlier reservation by customer, product and idempotency key, trimming only the
        // first two. The stored decision is returned instead of evaluating again, so a repeated
        // request gets the same answer. The result's final flag is true here, where
        // TryReserveAsync passes false.
        var row = await c.QuerySingleOrDefaultAsync(@"SELECT r.reservation_key, r.decision_json, r.expires_utc FROM reservations r
            JOIN customers c ON c.id = r.customer_id JOIN products p ON p.id = r.product_id
            WHERE c.external_key = @customerKey AND p.code = @productCode AND r.idempotency_key = @idempotencyKey",
            new { customerKey = customerKey?.Trim(), productCode = productCode?.Trim(), idempotencyKey });
        return row is null ? null : new EntitlementReservationResult(Guid.Parse((string)row.reservation_key),
            JsonSerializer.Deserialize<EntitlementDecision>((string)row.decision_json)!, Utc(row.expires_utc), true);
    }

    public async Task<EntitlementReservationResult> TryReserveAsync(EntitlementCheckRequest request, EntitlementDecision decision, DateTime expiresUtc, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Resolves all three ids in one query. QuerySingleAsync throws when no row matches, so an
        // unknown customer, product or entitlement code fails before anything is inserted.
        var ids = await c.QuerySingleAsync(@"SELECT c.id AS customer_id, p.id AS product_id, d.id AS definition_id FROM customers c, products p
            JOIN entitlement_definitions d ON d.product_id = p.id WHERE c.external_key = @customerKey AND p.code = @productCode AND d.code = @entitlementCode",
            new { customerKey = request.CustomerKey.Trim(), productCode = request.ProductCode.Trim(), entitlementCode = request.EntitlementCode.Trim() });
        var key = Guid.NewGuid();
        // The creation time comes from the server clock, not from the request's AtUtc.
        var now = DateTime.UtcNow;
        // When the decision carries no window, the reservation's window runs from now to its
        // expiry. The decision and the whole request are stored as JSON: FindReservationAsync
        // returns the decision on a repeat, and CommitReservationAsync reads the subject and
        // resource keys back from the request.
        await c.ExecuteAsync(@"INSERT INTO reservations (reservation_key, customer_id, product_id, entitlement_definition_id, reserved_quantity, status,
            window_starts_utc, window_ends_utc, expires_utc, idempotency_key, decision_json, context_json, created_utc)
            VALUES (@key, @customerId, @productId, @definitionId, @quantity, 0, @windowStarts, @windowEnds, @expiresUtc, @idempotencyKey, @decision, @context, @now)",
            new { key = key.ToString(), customerId = (long)ids.customer_id, productId = (long)ids.product_id, definitionId = (long)ids.definition_id, quantity = request.Quantity,
                windowStarts = decision.WindowStartsUtc ?? now, windowEnds = decision.WindowEndsUtc ?? expiresUtc, expiresUtc, idempotencyKey = request.IdempotencyKey,
                decision = JsonSerializer.Serialize(decision), context = JsonSerializer.Serialize(request), now });
        return new EntitlementReservationResult(key, decision, expiresUtc, false);
    }

    public async Task CommitReservationAsync(EntitlementCommitRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // One transaction covers both the reservation status and the usage event, so neither is
        // written without the other.
        using var tx = c.BeginTransaction();
        // A reservation that is already committed yields null and the method ends without writing.
        // Other finished states, and expiry, throw from OpenReservationAsync.
        var reservation = await OpenReservationAsync(c, tx, request.ReservationKey, EntitlementReservationStatus.Committed);
        if (reservation is null) return;
        var now = DateTime.UtcNow;
        // committed_quantity records the actual quantity, which can differ from reserved_quantity.
        // Usage counting later reads the usage event, not this column.
        await c.ExecuteAsync("UPDATE reservations SET status = 1, committed_quantity = @quantity, completed_utc = @now WHERE id = @id",
            new { quantity = request.ActualQuantity, now, id = (long)reservation.id }, tx);
        var context = JsonSerializer.Deserialize<EntitlementCheckRequest>((string)reservation.context_json)!;
        // The usage event is keyed by the commit's idempotency key. ON CONFLICT DO NOTHING stops a
        // second commit with the same key from adding its quantity again.
        await c.ExecuteAsync(@"INSERT INTO usage_events (idempotency_key, customer_id, product_id, entitlement_definition_id, reservation_id, quantity, subject_key, resource_key, metadata_json, occurred_utc)
            VALUES (@idempotencyKey, @customerId, @productId, @definitionId, @reservationId, @quantity, @subjectKey, @resourceKey, @metadata, @now) ON CONFLICT (idempotency_key) DO NOTHING",
            new { idempotencyKey = request.IdempotencyKey, customerId = (long)reservation.customer_id, productId = (long)reservation.product_id, definitionId = (long)reservation.entitlement_definition_id,
                reservationId = (long)reservation.id, quantity = request.ActualQuantity, subjectKey = context.SubjectKey, resourceKey = context.ResourceKey, metadata = request.MetadataJson, now }, tx);
        tx.Commit();
    }

    public async Task ReleaseReservationAsync(EntitlementReleaseRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // A reservation already released yields null and nothing is written. A committed or
        // expired one throws instead.
        var reservation = await OpenReservationAsync(c, tx, request.ReservationKey, EntitlementReservationStatus.Released);
        if (reservation is null) return;
        await c.ExecuteAsync("UPDATE reservations SET status = 2, completed_utc = @now WHERE id = @id", new { now = DateTime.UtcNow, id = (long)reservation.id }, tx);
        tx.Commit();
    }

    /// <summary>The reservation row while it is open; null when it already reached <paramref name="target"/> (a replay).</summary>
    private static async Task<dynamic?> OpenReservationAsync(SqliteConnection c, IDbTransaction tx, Guid key, EntitlementReservationStatus target)
    {
        // An unknown key throws inside the caller's transaction, which the caller's using then
        // rolls back.
        var reservation = await c.QuerySingleOrDefaultAsync("SELECT * FROM reservations WHERE reservation_key = @key", new { key = key.ToString() }, tx)
            ?? throw new KeyNotFoundException("The reservation was not found.");
        // SQLite hands the column back as a long, so it is unboxed as long before the enum cast.
        var status = (EntitlementReservationStatus)(long)reservation.status;
        // The repeat check comes first, so sending the same commit or release again does nothing
        // instead of failing.
        if (status == target) return null;
        // Example: releasing a committed reservation throws "The reservation is already
        // committed."
        if (status != EntitlementReservationStatus.Reserved) throw new InvalidOperationException($"The reservation is already {status.ToString().ToLowerInvariant()}.");
        // Expiry is checked only for reservations still open, against the server clock.
        if (Utc(reservation.expires_utc) < DateTime.UtcNow)
        {
            await c.ExecuteAsync("UPDATE reservations SET status = 3 WHERE id = @id", new { id = (long)reservation.id }, tx);
            // The transaction is committed before the throw so the expiry mark survives the
            // exception. The caller's transaction is then already committed when it is disposed.
            tx.Commit();
            throw new InvalidOperationException("The reservation has expired.");
        }
        return reservation;
    }

    public async Task<bool> TryAssignForLeaseAsync(EntitlementCheckRequest request, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Loads the effective grants for the customer and product, lowest id first, so device
        // places fill the oldest grant before later ones. Keys are compared as given, without
        // trimming.
        var grants = (await c.QueryAsync<long>($@"SELECT g.id FROM grants g JOIN customers c ON c.id = g.customer_id JOIN products p ON p.id = g.product_id
            WHERE c.external_key = @customerKey AND p.code = @productCode AND {EffectiveGrant} ORDER BY g.id",
            new { customerKey = request.CustomerKey, productCode = request.ProductCode, now = utcNow }, tx)).ToList();
        // With no effective grant or no device key the method returns false and writes nothing.
        if (grants.Count == 0 || string.IsNullOrWhiteSpace(request.DeviceKey)) return false;
        // A device that already holds an active scope-2 assignment on any of these grants is
        // allowed again without a new row, so repeated requests from one device use only one
        // place.
        var held = await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM assignments WHERE grant_id IN @grants AND scope_type = 2 AND external_key = @deviceKey AND status = 0",
            new { grants, deviceKey = request.DeviceKey }, tx);
        if (held > 0) return true;
        foreach (var grantId in grants)
        {
            // The grant's Limit (registered-device) policy caps its device places; no such policy means no cap.
            var limits = (await c.QueryAsync<EntitlementPolicyValue>("SELECT * FROM policy_values WHERE grant_id = @grantId AND policy_type = @type",
                new { grantId, type = EntitlementPolicyType.Limit }, tx)).ToList();
            var taken = await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM assignments WHERE grant_id = @grantId AND scope_type = 2 AND status = 0", new { grantId }, tx);
            // A grant is full when it has Limit values, none of them unlimited, and its active
            // scope-2 assignments reach the largest value, with a null value counted as 0.
            // Example: limits 3 and 5 with 4 places taken gives 4 < 5, so the grant takes the
            // device. A single Limit row without a number makes the grant always full.
            if (limits.Count > 0 && limits.All(item => item.IsUnlimited != 1) && taken >= limits.Max(item => item.NumericValue ?? 0)) continue;
            // The device row is registered or refreshed under the grant's customer before the
            // assignment points at it.
            var deviceId = await UpsertDeviceAsync(c, tx, grantId, request.DeviceKey, null, null, utcNow);
            await c.ExecuteAsync("INSERT INTO assignments (grant_id, device_id, scope_type, external_key, status, created_utc) VALUES (@grantId, @deviceId, 2, @deviceKey, 0, @now)",
                new { grantId, deviceId, deviceKey = request.DeviceKey, now = utcNow }, tx);
            // Commits and stops at the first grant with room. When every grant is full the loop
            // ends without writing, and the transaction is dropped.
            tx.Commit();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inserts through a SELECT from grants so the device takes the grant's customer. An existing
    /// (customer, device key) row only gets a new last_seen_utc and keeps its name and platform.
    /// Null name and platform are stored as empty strings, and RETURNING id yields the id either
    /// way.
    /// </summary>
    private static Task<long> UpsertDeviceAsync(SqliteConnection c, IDbTransaction tx, long grantId, string deviceKey, string? displayName, string? platform, DateTime now) =>
        c.ExecuteScalarAsync<long>(@"INSERT INTO devices (customer_id, device_key, display_name, platform, first_registered_utc, last_seen_utc)
            SELECT customer_id, @deviceKey, COALESCE(@displayName, ''), COALESCE(@platform, ''), @now, @now FROM grants WHERE id = @grantId
            ON CONFLICT (customer_id, device_key) DO UPDATE SET last_seen_utc = excluded.last_seen_utc RETURNING id",
            new { grantId, deviceKey = deviceKey.Trim(), displayName, platform, now }, tx);

    public async Task<IReadOnlyList<EntitlementLeasePolicy>> ListLeasePoliciesAsync(EntitlementLeaseRequest request, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Candidates are the product's active definitions marked for offline use, in code order.
        var codes = await c.QueryAsync<string>(@"SELECT d.code FROM entitlement_definitions d JOIN products p ON p.id = d.product_id
            WHERE p.code = @productCode AND d.supports_offline = 1 AND d.is_active = 1 ORDER BY d.code", new { productCode = request.ProductCode });
        // Turns the lease binding into an evaluation scope; any binding value not listed is
        // evaluated as Organization.
        var scope = request.Binding switch
        {
            EntitlementLeaseBinding.Person => EntitlementScopeType.Person,
            EntitlementLeaseBinding.Device => EntitlementScopeType.Device,
            EntitlementLeaseBinding.Installation => EntitlementScopeType.Installation,
            EntitlementLeaseBinding.ApiClient => EntitlementScopeType.ApiClient,
            _ => EntitlementScopeType.Organization
        };
        var result = new List<EntitlementLeasePolicy>();
        foreach (var code in codes)
        {
            // Each offline entitlement goes through the policy engine; only allowed ones go into the lease.
            var check = new EntitlementCheckRequest(request.CustomerKey, request.ProductCode, code, 1m, scope,
                SubjectKey: scope == EntitlementScopeType.Person ? request.BindingKey : null,
                DeviceKey: request.DeviceKey ?? (scope == EntitlementScopeType.Device ? request.BindingKey : null),
                InstallationKey: scope == EntitlementScopeType.Installation ? request.BindingKey : null,
                ApiClientKey: scope == EntitlementScopeType.ApiClient ? request.BindingKey : null, AtUtc: utcNow);
            // The same connection serves every evaluation. A null snapshot is passed to the engine
            // as it is.
            var decision = EntitlementPolicyEngine.Evaluate(check, await LoadEvaluationAsync(c, check, utcNow), utcNow);
            // Denied entitlements are left out of the lease rather than listed as denied.
            if (decision.IsAllowed) result.Add(new EntitlementLeasePolicy(code, decision.Policies));
        }
        return result;
    }

    /// <summary>
    /// The latest end (grace included) of the effective grants; a grant from a plan is also held to
    /// the plan's offline lease days, and a plan without them gives no offline time.
    /// </summary>
    public async Task<DateTime> GetMaximumOfflineLeaseExpiryAsync(string customerKey, string productCode, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Loads the effective grants only, with the plan's offline lease days when a grant has a
        // plan.
        var rows = await c.QueryAsync($@"SELECT g.ends_utc, g.grace_ends_utc, g.plan_id, pl.offline_lease_days FROM grants g
            JOIN customers c ON c.id = g.customer_id JOIN products p ON p.id = g.product_id LEFT JOIN plans pl ON pl.id = g.plan_id
            WHERE c.external_key = @customerKey AND p.code = @productCode AND {EffectiveGrant}", new { customerKey, productCode, now = utcNow });
        // The result starts at utcNow, so having no effective grant, or only plan grants without
        // lease days, gives a lease that ends immediately.
        var maximum = utcNow;
        foreach (var row in rows)
        {
            // A grace end wins over the end when present; a grant with neither is treated as
            // open-ended.
            DateTime end = UtcOrNull(row.grace_ends_utc) ?? UtcOrNull(row.ends_utc) ?? Forever;
            // Plan grants are capped at the plan's lease days, while grants without a plan are not
            // capped. Example: a plan grant ending in 30 days with 7 lease days gives now plus 7
            // days; one ending in 3 days keeps its 3-day end.
            if (row.plan_id is not null)
            {
                if (row.offline_lease_days is null) continue;
                var leaseEnd = utcNow.AddDays((long)row.offline_lease_days);
                if (leaseEnd < end) end = leaseEnd;
            }
            // The result is the latest end across all qualifying grants.
            if (end > maximum) maximum = end;
        }
        return maximum;
    }

    public async Task RecordLeaseAsync(EntitlementLeasePayload payload, string payloadHash, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Records the issued lease with its payload hash. The lease id is stored as the Guid's
        // text, and the other values bind by property name.
        await c.ExecuteAsync(@"INSERT INTO leases (lease_id, customer_key, product_code, binding, binding_key, device_key, key_id, issued_utc, expires_utc, payload_hash)
            VALUES (@leaseId, @CustomerKey, @ProductCode, @Binding, @BindingKey, @DeviceKey, @KeyId, @IssuedUtc, @ExpiresUtc, @payloadHash)",
            new { leaseId = payload.LeaseId.ToString(), payload.CustomerKey, payload.ProductCode, payload.Binding, payload.BindingKey, payload.DeviceKey, payload.KeyId, payload.IssuedUtc, payload.ExpiresUtc, payloadHash });
    }

    public async Task<IReadOnlyList<DesktopAccessDevice>> ListActiveProductDevicesAsync(string customerKey, string productCode, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Grouping by device id lists a device with places on several grants of the product once;
        // SQLite takes the remaining columns from one of its rows.
        var rows = await c.QueryAsync(DeviceSelect + "AND c.external_key = @customerKey AND p.code = @productCode GROUP BY d.id ORDER BY d.id", new { customerKey, productCode });
        return rows.Select(row => new DesktopAccessDevice((long)row.device_id, (string)row.device_key, (string)row.display_name, (string)row.platform, UtcOrNull(row.last_seen_utc))).ToList();
    }

    public async Task UpdateDeviceMetadataAsync(string customerKey, string deviceKey, string deviceName, string platform, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // COALESCE keeps the stored name or platform when null is passed, and last_seen_utc is
        // refreshed on every call. The subquery limits the update to this customer's device with
        // that key, so an unknown customer matches no row.
        await c.ExecuteAsync(@"UPDATE devices SET display_name = COALESCE(@deviceName, display_name), platform = COALESCE(@platform, platform), last_seen_utc = @now
            WHERE device_key = @deviceKey AND customer_id = (SELECT id FROM customers WHERE external_key = @customerKey)",
            new { customerKey, deviceKey, deviceName, platform, now = DateTime.UtcNow });
    }

    /// <summary>
    /// Starts the product's active trial plan once per customer, user and device; the trial grant
    /// carries the trial plan's policies and ends after its trial days.
    /// </summary>
    public async Task<TrialStartResult> TryStartDesktopTrialAsync(long userId, string customerKey, string productCode, string deviceKey, string deviceName, string platform, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Picks the first active trial plan by sort order, then id. Trial days must be positive so
        // the grant gets a real end.
        var plan = await c.QueryFirstOrDefaultAsync<BillingPlan>(@"SELECT pl.* FROM plans pl JOIN products p ON p.id = pl.product_id
            WHERE p.code = @productCode AND pl.term_type = @trial AND pl.is_active = 1 AND pl.trial_days > 0 ORDER BY pl.sort_order, pl.id",
            new { productCode, trial = BillingTermType.Trial }, tx);
        if (plan is null) return new TrialStartResult(false, "No trial is available for this product.", null);
        var customerId = await c.ExecuteScalarAsync<long>("SELECT id FROM customers WHERE external_key = @customerKey", new { customerKey }, tx);
        // Any earlier trial of this product blocks a new one when it matches the customer, the
        // user or the device. A new customer on a device that already had a trial is still
        // refused.
        var used = await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM trials WHERE product_id = @productId AND (customer_id = @customerId OR user_id = @userId OR device_key = @deviceKey)",
            new { productId = plan.ProductId, customerId, userId, deviceKey }, tx);
        // Refusals return without committing, and nothing has been written by then.
        if (used > 0) return new TrialStartResult(false, "The trial for this product has already been used.", plan.TrialDays);
        // Backdated a minute: the activation that starts the trial read its clock just before and
        // must already find the trial in force when it takes the device place.
        var now = DateTime.UtcNow.AddMinutes(-1);
        // Example: with 14 trial days, a trial started at 12:00 runs from 11:59 until 11:59
        // fourteen days later.
        var ends = now.AddDays(plan.TrialDays!.Value);
        // The trial grant has no subscription. It copies the plan's policies, or covers the whole
        // product when the plan has none.
        var grantId = await InsertGrantFromPlanAsync(c, tx, customerId, plan, null, EntitlementGrantSource.Trial, EntitlementGrantStatus.Active, now, ends, null, "trial");
        // The trials row stores the user, customer and device key that the one-trial check above
        // searches.
        await c.ExecuteAsync("INSERT INTO trials (user_id, customer_id, product_id, device_key, grant_id, status, starts_utc, ends_utc) VALUES (@userId, @customerId, @productId, @deviceKey, @grantId, 0, @now, @ends)",
            new { userId, customerId, productId = plan.ProductId, deviceKey, grantId, now, ends }, tx);
        tx.Commit();
        return new TrialStartResult(true, $"The {plan.TrialDays}-day trial has started.", plan.TrialDays);
    }

    // ---- catalogue, subscriptions, grants -----------------------------------------------------

    public async Task<long> ActivateSubscriptionAsync(SubscriptionActivationRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Customer, product and plan are upserted from the request, so an activation also updates
        // the catalogue. The plan is stored active and its policies are replaced by the request's
        // entitlements.
        var customerId = await UpsertCustomerAsync(c, tx, request.CustomerKey, request.CustomerName, request.CustomerEmail);
        var productId = await UpsertProductAsync(c, tx, request.ProductCode, request.ProductName);
        var planId = await UpsertCatalogPlanAsync(c, tx, productId, new PlanCatalogUpsertRequest(request.ProductCode, request.ProductName, request.PlanCode, request.PlanName, request.Entitlements,
            request.PlanDescription, request.PlanTermType, request.PlanInterval, request.PlanCurrency, request.PlanAmountMinor, 1, request.PlanIsPublic, request.PlanSortOrder, request.ProviderProductId, request.ProviderPriceId));
        // The stored plan is read back so the grant is built from its saved id, product and
        // policies.
        var plan = await c.QuerySingleAsync<BillingPlan>("SELECT * FROM plans WHERE id = @planId", new { planId }, tx);
        var now = DateTime.UtcNow;
        // An existing subscription is matched by customer, product and external key; the nullable
        // type turns "no row" into null.
        var subscriptionId = await c.ExecuteScalarAsync<long?>("SELECT id FROM subscriptions WHERE customer_id = @customerId AND product_id = @productId AND external_key = @key",
            new { customerId, productId, key = request.ExternalSubscriptionKey }, tx);
        // Maps enrollment source to grant source. Any other source, including online payment,
        // counts as a paid subscription.
        var source = request.EnrollmentSource switch
        {
            BillingEnrollmentSource.Complimentary => EntitlementGrantSource.Complimentary,
            BillingEnrollmentSource.Administrative => EntitlementGrantSource.Administrative,
            BillingEnrollmentSource.Import => EntitlementGrantSource.Import,
            _ => EntitlementGrantSource.PaidSubscription
        };
        var values = new { customerId, productId, planId, key = request.ExternalSubscriptionKey, request.Status, request.EnrollmentSource, request.StartsUtc, request.EndsUtc, request.GraceEndsUtc, now };
        // A new subscription first demotes the current subscription and its grants, so only one
        // subscription per customer and product is current.
        if (subscriptionId is null)
        {
            await SupersedeCurrentAsync(c, tx, customerId, productId);
            // The current period runs from the requested start to the requested end; created_utc
            // takes the server time.
            subscriptionId = await c.ExecuteScalarAsync<long>(@"INSERT INTO subscriptions (customer_id, product_id, plan_id, external_key, status, enrollment_source, starts_utc, current_period_start_utc, current_period_end_utc, grace_ends_utc, created_utc)
                VALUES (@customerId, @productId, @planId, @key, @Status, @EnrollmentSource, @StartsUtc, @StartsUtc, @EndsUtc, @GraceEndsUtc, @now) RETURNING id", values, tx);
        }
        else
        {
            // An existing subscription gets its plan, status and dates overwritten and is made
            // current again. No other subscription is demoted on this path.
            await c.ExecuteAsync(@"UPDATE subscriptions SET plan_id = @planId, status = @Status, enrollment_source = @EnrollmentSource, starts_utc = @StartsUtc, current_period_start_utc = @StartsUtc,
                current_period_end_utc = @EndsUtc, grace_ends_utc = @GraceEndsUtc, is_current = 1 WHERE id = @id", new { values.planId, values.Status, values.EnrollmentSource, values.StartsUtc, values.EndsUtc, values.GraceEndsUtc, id = subscriptionId }, tx);
            // The old grants' policy values are deleted first. Old grants that no assignment
            // references are then deleted, while grants with assignments stay so those assignments
            // keep their grant.
            await c.ExecuteAsync("DELETE FROM policy_values WHERE grant_id IN (SELECT id FROM grants WHERE subscription_id = @id); DELETE FROM grants WHERE subscription_id = @id AND id NOT IN (SELECT grant_id FROM assignments)", new { id = subscriptionId }, tx);
            // Old grants that survived are marked superseded, so only the grant added next carries
            // the subscription's state.
            await c.ExecuteAsync("UPDATE grants SET status = @status WHERE subscription_id = @id", new { status = EntitlementGrantStatus.Superseded, id = subscriptionId }, tx);
        }
        // The new grant takes its status from the subscription status through GrantStatusOf, and
        // uses the requested start, end and grace end.
        await InsertGrantFromPlanAsync(c, tx, customerId, plan, subscriptionId, source, GrantStatusOf(request.Status), request.StartsUtc, request.EndsUtc, request.GraceEndsUtc, "subscription");
        tx.Commit();
        return subscriptionId.Value;
    }

    public async Task<long> UpsertCustomerCatalogAsync(CustomerCatalogUpsertRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Upserts by external key: a known key gets the new name, and the new e-mail only when one
        // is given.
        var id = await UpsertCustomerAsync(c, tx, request.CustomerKey, request.CustomerName, request.OwnerEmail);
        tx.Commit();
        return id;
    }

    public async Task<long> UpsertPlanCatalogAsync(PlanCatalogUpsertRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // The product is upserted by code first so the plan can be tied to its id.
        var productId = await UpsertProductAsync(c, tx, request.ProductCode, request.ProductName);
        var planId = await UpsertCatalogPlanAsync(c, tx, productId, request);
        tx.Commit();
        return planId;
    }

    public async Task SetSubscriptionStateAsync(SubscriptionStateRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Dapper binds @CustomerKey, @ProductCode and @ExternalSubscriptionKey from the request's
        // properties; the keys are not trimmed here.
        var id = await c.ExecuteScalarAsync<long?>(@"SELECT s.id FROM subscriptions s JOIN customers c ON c.id = s.customer_id JOIN products p ON p.id = s.product_id
            WHERE c.external_key = @CustomerKey AND p.code = @ProductCode AND s.external_key = @ExternalSubscriptionKey", request, tx)
            ?? throw new KeyNotFoundException("The subscription was not found.");
        await c.ExecuteAsync("UPDATE subscriptions SET status = @Status WHERE id = @id", new { request.Status, id }, tx);
        // Only Cancelled and Expired end the grants; any other status only changes the grant
        // status.
        var ends = request.Status is BillingSubscriptionStatus.Cancelled or BillingSubscriptionStatus.Expired ? request.EffectiveUtc : (DateTime?)null;
        // An end only moves earlier. Example: cancelling at EffectiveUtc on a grant that runs
        // another month sets its end to EffectiveUtc, while a grant that already ended earlier
        // keeps its own end. Setting an end clears the grace end so grace can't extend the grant.
        // Superseded grants are left alone.
        await c.ExecuteAsync(@"UPDATE grants SET status = @status, ends_utc = CASE WHEN @ends IS NOT NULL AND (ends_utc IS NULL OR ends_utc > @ends) THEN @ends ELSE ends_utc END,
            grace_ends_utc = CASE WHEN @ends IS NOT NULL THEN NULL ELSE grace_ends_utc END WHERE subscription_id = @id AND status <> @superseded",
            new { status = GrantStatusOf(request.Status), ends, id, superseded = EntitlementGrantStatus.Superseded }, tx);
        // The action is "subscription." followed by the enum name, for example
        // "subscription.Cancelled".
        await AuditAsync(c, tx, request.Actor, "subscription." + request.Status, $"subscription:{id}", request.Reason);
        tx.Commit();
    }

    public async Task<long> GrantAdministrativeAsync(AdministrativeGrantRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        var customerId = await UpsertCustomerAsync(c, tx, request.CustomerKey, request.CustomerName, null);
        var productId = await UpsertProductAsync(c, tx, request.ProductCode, request.ProductName);
        // An administrative grant has no plan or subscription, starts out active and is flagged as
        // an administrator override. is_full_product_grant follows the request.
        var grantId = await c.ExecuteScalarAsync<long>(@"INSERT INTO grants (customer_id, product_id, source, status, scope_type, principal_key, principal_name, reason, starts_utc, ends_utc,
            is_full_product_grant, is_administrator_override, issued_by, created_utc)
            VALUES (@customerId, @productId, @source, @status, @ScopeType, @PrincipalKey, @PrincipalName, @Reason, @StartsUtc, @EndsUtc, @full, 1, @IssuedBy, @now) RETURNING id",
            new { customerId, productId, source = EntitlementGrantSource.Administrative, status = EntitlementGrantStatus.Active, request.ScopeType, request.PrincipalKey, request.PrincipalName,
                request.Reason, request.StartsUtc, request.EndsUtc, full = request.FullProduct ? 1 : 0, request.IssuedBy, now = DateTime.UtcNow }, tx);
        // The policies belong to the new grant; unknown entitlement codes become new definitions
        // of the product.
        await InsertPoliciesAsync(c, tx, productId, "grant_id", grantId, request.Entitlements.Select(Policy));
        // A scoped grant is assigned to its principal straight away.
        if (request.ScopeType != EntitlementScopeType.Customer && !string.IsNullOrWhiteSpace(request.PrincipalKey))
            await InsertAssignmentAsync(c, tx, new AssignmentRequest(grantId, request.ScopeType, request.PrincipalKey, request.PrincipalName));
        tx.Commit();
        return grantId;
    }

    public async Task<long> AssignAsync(AssignmentRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        var id = await InsertAssignmentAsync(c, tx, request);
        tx.Commit();
        return id;
    }

    private static async Task<long> InsertAssignmentAsync(SqliteConnection c, IDbTransaction tx, AssignmentRequest request)
    {
        // Checked first, so an unknown grant gives KeyNotFoundException before any device row or
        // assignment is written.
        if (await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM grants WHERE id = @GrantId", request, tx) == 0) throw new KeyNotFoundException("The grant was not found.");
        var now = DateTime.UtcNow;
        // Only device-scoped assignments create or refresh a device row and link to it; other
        // scopes store just the external key.
        long? deviceId = request.ScopeType == EntitlementScopeType.Device ? await UpsertDeviceAsync(c, tx, request.GrantId, request.ExternalKey, request.DisplayName, null, now) : null;
        // The external key is trimmed here, just as UpsertDeviceAsync trims it for the device row.
        return await c.ExecuteScalarAsync<long>(@"INSERT INTO assignments (grant_id, device_id, scope_type, external_key, display_name, status, created_utc)
            VALUES (@GrantId, @deviceId, @ScopeType, @externalKey, @DisplayName, 0, @now) RETURNING id",
            new { request.GrantId, deviceId, request.ScopeType, externalKey = request.ExternalKey.Trim(), request.DisplayName, now }, tx);
    }

    public async Task RevokeGrantAsync(long grantId, string reason, string revokedBy, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // The number of rows updated doubles as the existence check. Revoking an already revoked
        // grant still matches a row and succeeds.
        if (await c.ExecuteAsync("UPDATE grants SET status = @status WHERE id = @grantId", new { status = EntitlementGrantStatus.Revoked, grantId }, tx) == 0)
            throw new KeyNotFoundException("The grant was not found.");
        // The grant's active assignments are closed with stored status 2 and the revoker's name;
        // assignments released earlier keep their values.
        await c.ExecuteAsync("UPDATE assignments SET status = 2, released_utc = @now, released_by = @revokedBy WHERE grant_id = @grantId AND status = 0", new { now = DateTime.UtcNow, revokedBy, grantId }, tx);
        await AuditAsync(c, tx, revokedBy, "grant.revoke", $"grant:{grantId}", reason);
        tx.Commit();
    }

    public async Task<LicenseAdministrationDetail?> GetLicenseAdministrationAsync(long grantId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // The joined row decides whether the license exists and supplies the list fields. The raw
        // grant row then supplies the columns LicenseSelect leaves out.
        var row = await c.QuerySingleOrDefaultAsync(LicenseSelect + "WHERE g.id = @grantId", new { grantId });
        if (row is null) return null;
        var grant = await c.QuerySingleAsync("SELECT * FROM grants WHERE id = @grantId", new { grantId });
        // Loads the grant's policy values with their definition code and name, ordered by code and
        // then policy type.
        var policies = (await c.QueryAsync(@"SELECT v.*, d.code, d.name FROM policy_values v JOIN entitlement_definitions d ON d.id = v.entitlement_definition_id
            WHERE v.grant_id = @grantId ORDER BY d.code, v.policy_type", new { grantId })).Select(PolicyItem).ToList();
        // Lists only this grant's active assignments that have a device.
        var devices = (await c.QueryAsync(DeviceSelect + "AND a.grant_id = @grantId ORDER BY a.id", new { grantId }))
            .Select(item => new LicenseDeviceAssignmentItem((long)item.assignment_id, (long)item.device_id, (string)item.device_key, (string)item.display_name, (string)item.platform, UtcOrNull(item.last_seen_utc))).ToList();
        // SQLite returns integers as long, so they are unboxed as long before any enum cast or
        // comparison.
        return new LicenseAdministrationDetail(LicenseItem(row), (long)row.customer_id, (string)row.customer_name, (EntitlementScopeType)(long)grant.scope_type,
            (string)grant.principal_key, (string)grant.principal_name, (string)grant.reason, UtcOrNull(grant.grace_ends_utc), (string)grant.issued_by,
            (long)grant.is_administrator_override == 1, policies, devices);
    }

    public async Task SaveLicenseAsync(SaveLicenseRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Reading the product id doubles as the existence check and gives InsertPoliciesAsync the
        // product it needs to resolve entitlement codes.
        var productId = await c.ExecuteScalarAsync<long?>("SELECT product_id FROM grants WHERE id = @GrantId", request, tx) ?? throw new KeyNotFoundException("The license was not found.");
        // Every @ name binds from the request's properties. is_full_product_grant,
        // is_administrator_override and issued_by are not changed.
        await c.ExecuteAsync(@"UPDATE grants SET plan_id = @PlanId, source = @Source, status = @Status, scope_type = @ScopeType, principal_key = @PrincipalKey, principal_name = @PrincipalName,
            reason = @Reason, starts_utc = @StartsUtc, ends_utc = @EndsUtc, grace_ends_utc = @GraceEndsUtc WHERE id = @GrantId", request, tx);
        // The policies are replaced wholesale within the same transaction: the old values are
        // deleted and the request's entitlements inserted.
        await c.ExecuteAsync("DELETE FROM policy_values WHERE grant_id = @GrantId", request, tx);
        await InsertPoliciesAsync(c, tx, productId, "grant_id", request.GrantId, request.Entitlements.Select(Policy));
        await AuditAsync(c, tx, request.Actor, "license.save", $"grant:{request.GrantId}", request.Reason);
        tx.Commit();
    }

    public async Task ReleaseAssignmentAsync(long assignmentId, string releasedBy, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Only an active assignment can be released, with stored status 1. A second release of the
        // same id throws KeyNotFoundException.
        if (await c.ExecuteAsync("UPDATE assignments SET status = 1, released_utc = @now, released_by = @releasedBy WHERE id = @assignmentId AND status = 0", new { now = DateTime.UtcNow, releasedBy, assignmentId }) == 0)
            throw new KeyNotFoundException("No active assignment has this id.");
    }

    public async Task<IReadOnlyList<RhoProduct>> ListProductsAsync(CancellationToken cancellationToken = default)
    {
        using var c = Open();
        return (await c.QueryAsync<RhoProduct>("SELECT * FROM products ORDER BY name")).ToList();
    }

    public async Task<IReadOnlyList<EntitlementDefinition>> ListDefinitionsAsync(long productId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        return (await c.QueryAsync<EntitlementDefinition>("SELECT * FROM entitlement_definitions WHERE product_id = @productId ORDER BY code", new { productId })).ToList();
    }

    public async Task<ProductAdministrationDetail?> GetProductAdministrationAsync(long productId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        var product = await c.QuerySingleOrDefaultAsync<RhoProduct>("SELECT * FROM products WHERE id = @productId", new { productId });
        if (product is null) return null;
        var definitions = (await c.QueryAsync<EntitlementDefinition>("SELECT * FROM entitlement_definitions WHERE product_id = @productId ORDER BY code", new { productId })).ToList();
        var plans = (await c.QueryAsync<BillingPlan>("SELECT * FROM plans WHERE product_id = @productId ORDER BY sort_order, id", new { productId })).ToList();
        // Strips the leading "SELECT " from the shared fragment to put the customer's external key
        // and e-mail first, giving every license of the product with its owner.
        var licenses = (await c.QueryAsync("SELECT c.external_key, c.email, " + LicenseSelect["SELECT ".Length..] + "WHERE g.product_id = @productId ORDER BY g.id", new { productId }))
            .Select(row => new ProductLicenseAdministrationItem((long)row.id, (long)row.customer_id, (string)row.external_key, (string)row.customer_name, (string)row.email,
                (long?)row.plan_id, (string)row.plan_name, (EntitlementGrantSource)(long)row.source, (EntitlementGrantStatus)(long)row.status, Utc(row.starts_utc), UtcOrNull(row.ends_utc),
                (int)(long)row.active_device_count, (long)row.is_full_product_grant == 1)).ToList();
        // Lists the product's active device assignments, one row per assignment.
        var devices = (await c.QueryAsync(DeviceSelect + "AND p.id = @productId ORDER BY a.id", new { productId }))
            .Select(row => new ProductDeviceAdministrationItem((long)row.assignment_id, (long)row.grant_id, (long)row.device_id, (long)row.customer_id, (string)row.customer_name,
                (string)row.device_key, (string)row.display_name, (string)row.platform, Utc(row.first_registered_utc), UtcOrNull(row.last_seen_utc))).ToList();
        return new ProductAdministrationDetail(product, definitions, plans, licenses, devices);
    }

    public async Task<long> SaveProductAsync(SaveProductRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // One parameter object serves both the insert and the update; each statement uses only the
        // names it needs.
        var values = new { request.Id, request.Code, request.Name, request.Description, request.ProductKind, request.CatalogApplicationId, active = request.IsActive ? 1 : 0, request.Actor, now = DateTime.UtcNow };
        // A null Id means a new product, and created_utc is set only on insert.
        if (request.Id is null)
            return await c.ExecuteScalarAsync<long>(@"INSERT INTO products (code, name, description, product_kind, catalog_application_id, is_active, updated_by, created_utc)
                VALUES (@Code, @Name, @Description, @ProductKind, @CatalogApplicationId, @active, @Actor, @now) RETURNING id", values);
        // RETURNING id yields null when no row has this id, which becomes KeyNotFoundException.
        return await c.ExecuteScalarAsync<long?>(@"UPDATE products SET code = @Code, name = @Name, description = @Description, product_kind = @ProductKind,
            catalog_application_id = @CatalogApplicationId, is_active = @active, updated_by = @Actor WHERE id = @Id RETURNING id", values)
            ?? throw new KeyNotFoundException("The product was not found.");
    }

    public async Task<long> SaveEntitlementDefinitionAsync(SaveEntitlementDefinitionRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // The product is checked first so an unknown product gives KeyNotFoundException rather
        // than an insert failure.
        if (await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM products WHERE id = @ProductId", request) == 0) throw new KeyNotFoundException("The product was not found.");
        var values = new { request.Id, request.ProductId, request.Code, request.Name, request.Description, request.ValueType, request.DefaultPolicyType, request.DefaultMergeStrategy, request.AssignmentScope,
            required = request.AssignmentRequired ? 1 : 0, offline = request.SupportsOffline ? 1 : 0, active = request.IsActive ? 1 : 0, request.Actor };
        if (request.Id is null)
            return await c.ExecuteScalarAsync<long>(@"INSERT INTO entitlement_definitions (product_id, code, name, description, value_type, default_policy_type, default_merge_strategy,
                assignment_scope, assignment_required, supports_offline, is_active, updated_by)
                VALUES (@ProductId, @Code, @Name, @Description, @ValueType, @DefaultPolicyType, @DefaultMergeStrategy, @AssignmentScope, @required, @offline, @active, @Actor) RETURNING id", values);
        // The update also needs the definition to belong to the given product, so a definition id
        // under another product is reported as not found.
        return await c.ExecuteScalarAsync<long?>(@"UPDATE entitlement_definitions SET code = @Code, name = @Name, description = @Description, value_type = @ValueType,
            default_policy_type = @DefaultPolicyType, default_merge_strategy = @DefaultMergeStrategy, assignment_scope = @AssignmentScope, assignment_required = @required,
            supports_offline = @offline, is_active = @active, updated_by = @Actor WHERE id = @Id AND product_id = @ProductId RETURNING id", values)
            ?? throw new KeyNotFoundException("The entitlement definition was not found.");
    }

    public async Task<long> SavePlanAsync(SavePlanRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // The existence check shares the transaction with the writes that follow.
        if (await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM products WHERE id = @ProductId", request, tx) == 0) throw new KeyNotFoundException("The product was not found.");
        var values = new { request.Id, request.ProductId, request.Code, request.Name, request.Description, request.TermType, request.Interval, request.CustomIntervalDays, request.FixedTermDays,
            request.TrialDays, request.OfflineLeaseDays, request.Currency, request.AmountMinor, active = request.IsActive ? 1 : 0, isPublic = request.IsPublic ? 1 : 0, request.SortOrder,
            request.ProviderProductId, request.ProviderPriceId, request.Actor };
        // As with definitions, the update matches only a plan of the given product; no match
        // becomes KeyNotFoundException.
        var planId = request.Id is null
            ? await c.ExecuteScalarAsync<long>(@"INSERT INTO plans (product_id, code, name, description, term_type, interval, custom_interval_days, fixed_term_days, trial_days, offline_lease_days,
                currency, amount_minor, is_active, is_public, sort_order, provider_product_id, provider_price_id, updated_by)
                VALUES (@ProductId, @Code, @Name, @Description, @TermType, @Interval, @CustomIntervalDays, @FixedTermDays, @TrialDays, @OfflineLeaseDays,
                @Currency, @AmountMinor, @active, @isPublic, @SortOrder, @ProviderProductId, @ProviderPriceId, @Actor) RETURNING id", values, tx)
            : await c.ExecuteScalarAsync<long?>(@"UPDATE plans SET code = @Code, name = @Name, description = @Description, term_type = @TermType, interval = @Interval,
                custom_interval_days = @CustomIntervalDays, fixed_term_days = @FixedTermDays, trial_days = @TrialDays, offline_lease_days = @OfflineLeaseDays, currency = @Currency,
                amount_minor = @AmountMinor, is_active = @active, is_public = @isPublic, sort_order = @SortOrder, provider_product_id = @ProviderProductId,
                provider_price_id = @ProviderPriceId, updated_by = @Actor WHERE id = @Id AND product_id = @ProductId RETURNING id", values, tx)
              ?? throw new KeyNotFoundException("The plan was not found.");
        // Replaces the plan's own policy values. Grants issued earlier keep theirs, because
        // InsertGrantFromPlanAsync copies the values into grant rows.
        await c.ExecuteAsync("DELETE FROM policy_values WHERE plan_id = @planId", new { planId }, tx);
        await InsertPoliciesAsync(c, tx, request.ProductId, "plan_id", planId, request.Entitlements.Select(Policy));
        tx.Commit();
        return planId;
    }

    public async Task<CustomerEntitlementSummary?> GetCustomerSummaryAsync(string customerKey, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        var customer = await c.QuerySingleOrDefaultAsync<RhoCustomer>("SELECT * FROM customers WHERE external_key = @customerKey", new { customerKey = customerKey?.Trim() });
        if (customer is null) return null;
        // Dapper takes @Id from the customer object. Grants of every status are listed.
        var grants = (await c.QueryAsync<EntitlementGrant>("SELECT * FROM grants WHERE customer_id = @Id ORDER BY id", customer)).ToList();
        var assignments = (await c.QueryAsync<EntitlementAssignment>("SELECT a.* FROM assignments a JOIN grants g ON g.id = a.grant_id WHERE g.customer_id = @Id ORDER BY a.id", customer)).ToList();
        return new CustomerEntitlementSummary(customer, grants, assignments);
    }

    // ---- identity -----------------------------------------------------------------------------

    public async Task<UserAccount?> FindUserByNormalizedSignInAsync(string normalizedSignIn, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // The caller supplies the normalized form, and the match is exact.
        return await c.QuerySingleOrDefaultAsync<UserAccount>("SELECT * FROM users WHERE normalized_sign_in = @normalizedSignIn", new { normalizedSignIn });
    }

    public async Task<IReadOnlyList<AuthenticatedCustomerMembership>> ListMembershipsAsync(long userId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        return await ListMembershipsAsync(c, userId);
    }

    /// <summary>
    /// Lists only active memberships in active customers, ordered by customer name.
    /// </summary>
    private static async Task<IReadOnlyList<AuthenticatedCustomerMembership>> ListMembershipsAsync(SqliteConnection c, long userId) =>
        (await c.QueryAsync(@"SELECT c.external_key, c.name FROM memberships m JOIN customers c ON c.id = m.customer_id
            WHERE m.user_id = @userId AND m.is_active = 1 AND c.is_active = 1 ORDER BY c.name", new { userId }))
        .Select(row => new AuthenticatedCustomerMembership((string)row.external_key, (string)row.name)).ToList();

    public async Task RecordSuccessfulSignInAsync(long userId, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // A successful sign-in clears the failure count and any lockout.
        await c.ExecuteAsync("UPDATE users SET failed_sign_in_count = 0, lockout_end_utc = NULL, last_sign_in_utc = @utcNow WHERE id = @userId", new { userId, utcNow });
    }

    public async Task RecordFailedSignInAsync(long userId, DateTime utcNow, int lockoutThreshold, TimeSpan lockoutDuration, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Two statements run in one command: the first adds a failure, and the second sees the new
        // count, sets the lockout and resets the count once it reaches the threshold. Example:
        // with threshold 5, the fifth failure raises the count to 5, sets lockout_end_utc to
        // utcNow plus the duration and sets the count back to 0.
        await c.ExecuteAsync(@"UPDATE users SET failed_sign_in_count = failed_sign_in_count + 1 WHERE id = @userId;
            UPDATE users SET lockout_end_utc = @until, failed_sign_in_count = 0 WHERE id = @userId AND failed_sign_in_count >= @lockoutThreshold",
            new { userId, until = utcNow + lockoutDuration, lockoutThreshold });
    }

    public async Task CreateSessionAsync(long userId, IdentityClientKind clientKind, string tokenHash, DateTime createdUtc, DateTime expiresUtc, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // Only the hash of the token is stored, never the token itself.
        await c.ExecuteAsync("INSERT INTO sessions (user_id, client_kind, token_hash, created_utc, expires_utc) VALUES (@userId, @clientKind, @tokenHash, @createdUtc, @expiresUtc)",
            new { userId, clientKind, tokenHash, createdUtc, expiresUtc });
    }

    public async Task<AuthenticatedIdentity?> FindIdentityBySessionTokenHashAsync(string tokenHash, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // A session counts only while its expiry is strictly after utcNow and its user is active.
        // Memberships are then loaded on the same connection.
        var user = await c.QuerySingleOrDefaultAsync<UserAccount>(@"SELECT u.* FROM sessions s JOIN users u ON u.id = s.user_id
            WHERE s.token_hash = @tokenHash AND s.expires_utc > @utcNow AND u.is_active = 1", new { tokenHash, utcNow });
        return user is null ? null : new AuthenticatedIdentity(user.Id, user.UserKey, user.UserName, user.DisplayName, user.Email, user.IsSuperAdmin == 1, await ListMembershipsAsync(c, user.Id));
    }

    /// <summary>Creates the user, a customer of its own and the owner membership; false when the e-mail is taken.</summary>
    public async Task<bool> CreateCustomerAccountAsync(string displayName, string email, string normalizedEmail, string passwordHash, string customerName, string verificationTokenHash, DateTime verificationExpiresUtc, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // The check runs inside the transaction, and a taken e-mail returns false before any
        // write.
        if (await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM users WHERE normalized_sign_in = @normalizedEmail", new { normalizedEmail }, tx) > 0) return false;
        var now = DateTime.UtcNow;
        // The e-mail is both the user name and the e-mail address. Verification starts unset, with
        // the token hash and expiry stored for VerifyCustomerEmailAsync.
        var userId = await c.ExecuteScalarAsync<long>(@"INSERT INTO users (user_key, user_name, normalized_sign_in, display_name, email, password_hash, verification_token_hash, verification_expires_utc, created_utc)
            VALUES (@userKey, @email, @normalizedEmail, @displayName, @email, @passwordHash, @verificationTokenHash, @verificationExpiresUtc, @now) RETURNING id",
            new { userKey = Guid.NewGuid().ToString("N"), email, normalizedEmail, displayName, passwordHash, verificationTokenHash, verificationExpiresUtc, now }, tx);
        // The customer key is "C-" followed by the first 12 hex digits of a new Guid in upper
        // case, for example "C-3F2A9B0C1D4E".
        var customerId = await c.ExecuteScalarAsync<long>("INSERT INTO customers (external_key, name, email, is_active, created_utc) VALUES (@key, @customerName, @email, 1, @now) RETURNING id",
            new { key = "C-" + Guid.NewGuid().ToString("N")[..12].ToUpperInvariant(), customerName, email, now }, tx);
        // The new user is the owner of the new customer.
        await c.ExecuteAsync("INSERT INTO memberships (customer_id, user_id, role, is_active) VALUES (@customerId, @userId, @role, 1)", new { customerId, userId, role = CustomerMemberRole.Owner }, tx);
        tx.Commit();
        return true;
    }

    public async Task<bool> VerifyCustomerEmailAsync(string verificationTokenHash, DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // A token works once: a match sets the verified time and clears the token, so a second use
        // matches no row and returns false. An expired token matches nothing.
        return await c.ExecuteAsync(@"UPDATE users SET email_verified_utc = @utcNow, verification_token_hash = NULL, verification_expires_utc = NULL
            WHERE verification_token_hash = @verificationTokenHash AND verification_expires_utc > @utcNow", new { verificationTokenHash, utcNow }) > 0;
    }

    public async Task<bool> IsEmailVerifiedAsync(long userId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        return await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM users WHERE id = @userId AND email_verified_utc IS NOT NULL", new { userId }) > 0;
    }

    // ---- customer administration --------------------------------------------------------------

    /// <summary>Devices not seen for seven days (the longest offline lease) count as overdue.</summary>
    public async Task<AdministrationDashboardSnapshot> GetAdministrationDashboardAsync(DateTime utcNow, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // One parameter bag for all three queries: now, a horizon 45 days ahead for expiring
        // licenses, and the cutoff for devices not seen recently.
        var now = new { now = utcNow, soon = utcNow.AddDays(45), seen = utcNow.AddDays(-7) };
        // Lists effective licenses whose end falls within 45 days, soonest first. Open-ended
        // grants have no end and are left out.
        var expiring = (await c.QueryAsync(LicenseSelect + $"WHERE {EffectiveGrant} AND g.ends_utc IS NOT NULL AND g.ends_utc <= @soon ORDER BY g.ends_utc", now)).Select(LicenseItem).ToList();
        // Lists devices with an active assignment that were never seen or were last seen before
        // the cutoff; a device appears once per such assignment.
        var overdue = (await c.QueryAsync(DeviceSelect + "AND (d.last_seen_utc IS NULL OR d.last_seen_utc < @seen) ORDER BY d.last_seen_utc", now)).Select(DeviceItem).ToList();
        // One query returns all four totals. The device total counts distinct devices with an
        // active assignment.
        var counts = await c.QuerySingleAsync($@"SELECT (SELECT COUNT(*) FROM customers WHERE is_active = 1) AS customers, (SELECT COUNT(*) FROM products WHERE is_active = 1) AS products,
            (SELECT COUNT(*) FROM grants g WHERE {EffectiveGrant}) AS licenses,
            (SELECT COUNT(DISTINCT device_id) FROM assignments WHERE status = 0 AND device_id IS NOT NULL) AS devices", now);
        return new AdministrationDashboardSnapshot((int)(long)counts.customers, (int)(long)counts.products, (int)(long)counts.licenses, (int)(long)counts.devices,
            expiring.Count, overdue.Count, expiring, overdue);
    }

    public async Task<PageResult<CustomerListItem>> SearchCustomersAsync(CustomerSearchRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // A null or empty search skips the text match. Inactive customers are included only on
        // request.
        var filter = "WHERE (@search IS NULL OR @search = '' OR c.name LIKE @like OR c.external_key LIKE @like OR c.email LIKE @like) AND (@includeInactive = 1 OR c.is_active = 1)";
        // The LIKE pattern wraps the search in %, so "north" matches anywhere in the name, key or
        // e-mail. Example: page 3 with size 20 skips 40 rows.
        var values = new { search = request.Search, like = "%" + request.Search + "%", includeInactive = request.IncludeInactive ? 1 : 0, size = request.PageSize, skip = (request.Page - 1) * request.PageSize };
        // The total counts every match before paging.
        var total = await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM customers c " + filter, values);
        // licenses counts the customer's grants with stored status 1; devices counts distinct
        // devices with an active assignment.
        var rows = await c.QueryAsync(@"SELECT c.*, (SELECT COUNT(*) FROM grants g WHERE g.customer_id = c.id AND g.status = 1) AS licenses,
            (SELECT COUNT(DISTINCT a.device_id) FROM assignments a JOIN grants g ON g.id = a.grant_id WHERE g.customer_id = c.id AND a.status = 0 AND a.device_id IS NOT NULL) AS devices
            FROM customers c " + filter + " ORDER BY c.name, c.id LIMIT @size OFFSET @skip", values);
        return new PageResult<CustomerListItem>(rows.Select(row => new CustomerListItem((long)row.id, (string)row.external_key, (string)row.name, (string)row.email,
            (long)row.is_active == 1, (int)(long)row.licenses, (int)(long)row.devices, Utc(row.created_utc))).ToList(), request.Page, request.PageSize, total);
    }

    public async Task<CustomerAdministrationDetail?> GetCustomerDetailAsync(long customerId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        var customer = await c.QuerySingleOrDefaultAsync<RhoCustomer>("SELECT * FROM customers WHERE id = @customerId", new { customerId });
        if (customer is null) return null;
        // Members are listed whether active or not.
        var members = (await c.QueryAsync(@"SELECT m.id, m.user_id, u.user_name, u.display_name, u.email, m.role, m.is_active FROM memberships m JOIN users u ON u.id = m.user_id
            WHERE m.customer_id = @customerId ORDER BY m.id", new { customerId }))
            .Select(row => new CustomerMemberItem((long)row.id, (long)row.user_id, (string)row.user_name, (string)row.display_name, (string)row.email, (CustomerMemberRole)(long)row.role, (long)row.is_active == 1)).ToList();
        var licenses = (await c.QueryAsync(LicenseSelect + "WHERE g.customer_id = @customerId ORDER BY g.id", new { customerId })).Select(LicenseItem).ToList();
        var devices = (await c.QueryAsync(DeviceSelect + "AND c.id = @customerId ORDER BY a.id", new { customerId })).Select(DeviceItem).ToList();
        return new CustomerAdministrationDetail(customer, members, licenses, devices);
    }

    public async Task<long> SaveCustomerAsync(SaveCustomerRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        // A blank external key is replaced by a generated key in the same "C-" form as
        // self-registered customers; a blank e-mail is stored as null.
        var values = new { request.Id, key = string.IsNullOrWhiteSpace(request.ExternalKey) ? "C-" + Guid.NewGuid().ToString("N")[..12].ToUpperInvariant() : request.ExternalKey,
            request.Name, email = string.IsNullOrWhiteSpace(request.Email) ? null : request.Email, active = request.IsActive ? 1 : 0, now = DateTime.UtcNow };
        if (request.Id is null)
            return await c.ExecuteScalarAsync<long>("INSERT INTO customers (external_key, name, email, is_active, created_utc) VALUES (@key, @Name, @email, @active, @now) RETURNING id", values);
        return await c.ExecuteScalarAsync<long?>("UPDATE customers SET external_key = @key, name = @Name, email = @email, is_active = @active WHERE id = @Id RETURNING id", values)
            ?? throw new KeyNotFoundException("The customer was not found.");
    }

    /// <summary>A person an administrator adds counts as e-mail verified; the password hash is kept when none is given.</summary>
    public async Task<long> SaveCustomerMemberAsync(SaveCustomerMemberRequest request, string passwordHash, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        if (await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM customers WHERE id = @CustomerId", request, tx) == 0) throw new KeyNotFoundException("The customer was not found.");
        // The normalized sign-in is the user name upper-cased with invariant culture.
        var values = new { request.UserId, request.UserName, normalized = request.UserName.ToUpperInvariant(), request.DisplayName, request.Email, passwordHash, now = DateTime.UtcNow };
        // A new person gets an empty hash when no password hash is given and is stored as e-mail
        // verified. An update keeps the stored hash when none is given.
        var userId = request.UserId is null
            ? await c.ExecuteScalarAsync<long>(@"INSERT INTO users (user_key, user_name, normalized_sign_in, display_name, email, password_hash, email_verified_utc, created_utc)
                VALUES (@key, @UserName, @normalized, @DisplayName, @Email, COALESCE(@passwordHash, ''), @now, @now) RETURNING id", new { key = Guid.NewGuid().ToString("N"), values.UserName, values.normalized, values.DisplayName, values.Email, passwordHash, values.now }, tx)
            : await c.ExecuteScalarAsync<long?>(@"UPDATE users SET user_name = @UserName, normalized_sign_in = @normalized, display_name = @DisplayName, email = @Email,
                password_hash = COALESCE(@passwordHash, password_hash) WHERE id = @UserId RETURNING id", values, tx) ?? throw new KeyNotFoundException("The person was not found.");
        // A new membership upserts on (customer, user), so adding an existing member again updates
        // the role and reactivates them. The update path needs the membership to belong to both
        // this customer and this user.
        var membershipId = request.MembershipId is null
            ? await c.ExecuteScalarAsync<long>(@"INSERT INTO memberships (customer_id, user_id, role, is_active) VALUES (@CustomerId, @userId, @Role, 1)
                ON CONFLICT (customer_id, user_id) DO UPDATE SET role = excluded.role, is_active = 1 RETURNING id", new { request.CustomerId, userId, request.Role }, tx)
            : await c.ExecuteScalarAsync<long?>("UPDATE memberships SET role = @Role, is_active = 1 WHERE id = @MembershipId AND customer_id = @CustomerId AND user_id = @userId RETURNING id",
                new { request.Role, request.MembershipId, request.CustomerId, userId }, tx) ?? throw new KeyNotFoundException("The membership was not found.");
        // The audit subject is the membership id.
        await AuditAsync(c, tx, request.Actor, "customer.member.save", $"membership:{membershipId}", request.Reason);
        tx.Commit();
        return membershipId;
    }

    public async Task SetCustomerStatusAsync(SetCustomerStatusRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // The number of rows updated doubles as the existence check.
        if (await c.ExecuteAsync("UPDATE customers SET is_active = @active WHERE id = @CustomerId", new { active = request.IsActive ? 1 : 0, request.CustomerId }, tx) == 0)
            throw new KeyNotFoundException("The customer was not found.");
        await AuditAsync(c, tx, request.Actor, request.IsActive ? "customer.activate" : "customer.deactivate", $"customer:{request.CustomerId}", request.Reason);
        tx.Commit();
    }

    public async Task ReleaseDeviceAsync(ReleaseDeviceRequest request, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // A null ProductId releases the device's active assignments for every product. Finding
        // nothing is not an error, and the audit row is written anyway.
        await c.ExecuteAsync(@"UPDATE assignments SET status = 1, released_utc = @now, released_by = @Actor
            WHERE device_id = @DeviceId AND status = 0 AND (@ProductId IS NULL OR grant_id IN (SELECT id FROM grants WHERE product_id = @ProductId))",
            new { now = DateTime.UtcNow, request.Actor, request.DeviceId, request.ProductId }, tx);
        await AuditAsync(c, tx, request.Actor, "device.release", $"device:{request.DeviceId}", request.Reason);
        tx.Commit();
    }

    public async Task<IReadOnlyList<ProductPlanSummary>> ListProductPlansAsync(bool publicOnly, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        var result = new List<ProductPlanSummary>();
        // Only active products are listed.
        foreach (var product in await c.QueryAsync<RhoProduct>("SELECT * FROM products WHERE is_active = 1 ORDER BY name"))
        {
            // The public listing shows only public, active plans; otherwise every plan of the
            // product is listed, inactive ones included.
            var plans = (await c.QueryAsync<BillingPlan>("SELECT * FROM plans WHERE product_id = @Id AND (@publicOnly = 0 OR (is_public = 1 AND is_active = 1)) ORDER BY sort_order, id",
                new { product.Id, publicOnly = publicOnly ? 1 : 0 })).ToList();
            // The public listing skips products that have no plan to show.
            if (publicOnly && plans.Count == 0) continue;
            var definitions = (await c.QueryAsync<EntitlementDefinition>("SELECT * FROM entitlement_definitions WHERE product_id = @Id ORDER BY code", product)).ToList();
            result.Add(new ProductPlanSummary(product, plans, definitions));
        }
        return result;
    }

    public async Task ScheduleSubscriptionCancellationAsync(CustomerCancellationRequest request, string actor, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Only sets the flag, and only on a current subscription that belongs to the given
        // customer; otherwise KeyNotFoundException.
        if (await c.ExecuteAsync("UPDATE subscriptions SET cancel_at_period_end = 1 WHERE id = @SubscriptionId AND customer_id = @CustomerId AND is_current = 1", request, tx) == 0)
            throw new KeyNotFoundException("The subscription was not found.");
        await AuditAsync(c, tx, actor, "subscription.cancel-at-period-end", $"subscription:{request.SubscriptionId}", request.Reason);
        tx.Commit();
    }

    // ---- checkout -----------------------------------------------------------------------------

    /// <summary>
    /// Only an owner may change the plan. A cheaper plan is scheduled for the end of the current
    /// period; anything else creates a pending payment for the plan's price.
    /// </summary>
    public async Task<PreparedPlanCheckout> PreparePlanCheckoutAsync(long customerId, long planId, bool actorIsOwner, string actor, CancellationToken cancellationToken = default)
    {
        // The owner check runs before any connection is opened.
        if (!actorIsOwner) throw new InvalidOperationException("Only a customer owner can change the plan.");
        using var c = Open();
        using var tx = c.BeginTransaction();
        // An inactive customer, or an inactive or non-public plan, is reported as not found.
        var customer = await c.QuerySingleOrDefaultAsync<RhoCustomer>("SELECT * FROM customers WHERE id = @customerId AND is_active = 1", new { customerId }, tx)
            ?? throw new KeyNotFoundException("The customer was not found.");
        var plan = await c.QuerySingleOrDefaultAsync<BillingPlan>("SELECT * FROM plans WHERE id = @planId AND is_active = 1 AND is_public = 1", new { planId }, tx)
            ?? throw new KeyNotFoundException("The plan is not available.");
        var productName = await c.ExecuteScalarAsync<string>("SELECT name FROM products WHERE id = @ProductId", plan, tx);
        // Takes the latest current subscription of the product with stored status 1, 2 or 3,
        // together with its plan's price.
        var current = await c.QueryFirstOrDefaultAsync(@"SELECT s.id, s.plan_id, pl.amount_minor FROM subscriptions s JOIN plans pl ON pl.id = s.plan_id
            WHERE s.customer_id = @customerId AND s.product_id = @ProductId AND s.is_current = 1 AND s.status IN (1, 2, 3) ORDER BY s.id DESC", new { customerId, plan.ProductId }, tx);
        // Example: no current subscription gives Purchase, and the same plan gives Renewal.
        // Against a current price of 2000, a new price of 2500 gives Upgrade, and so does 2000 on
        // a different plan; 1500 gives Downgrade.
        var kind = current is null ? PlanChangeKind.Purchase : (long)current.plan_id == planId ? PlanChangeKind.Renewal
            : plan.AmountMinor >= (long)current.amount_minor ? PlanChangeKind.Upgrade : PlanChangeKind.Downgrade;
        var description = $"{productName} - {plan.Name}";
        if (kind == PlanChangeKind.Downgrade)
        {
            // A downgrade only records scheduled_plan_id on the current subscription. No payment
            // row is created, and the result carries no payment id.
            await c.ExecuteAsync("UPDATE subscriptions SET scheduled_plan_id = @planId WHERE id = @id", new { planId, id = (long)current!.id }, tx);
            tx.Commit();
            return new PreparedPlanCheckout(null, kind, false, true, customerId, planId, plan.AmountMinor, plan.Currency, description, customer.Email ?? string.Empty,
                "The plan change is scheduled for the end of the current period.");
        }
        // Every other kind creates a pending payment at the plan's price, even when that price is
        // zero.
        var paymentId = await c.ExecuteScalarAsync<long>(@"INSERT INTO payments (customer_id, plan_id, kind, status, currency, amount_minor, created_by, created_utc)
            VALUES (@customerId, @planId, @kind, @status, @Currency, @AmountMinor, @actor, @now) RETURNING id",
            new { customerId, planId, kind, status = BillingPaymentStatus.Pending, plan.Currency, plan.AmountMinor, actor, now = DateTime.UtcNow }, tx);
        tx.Commit();
        // The third value is false for a zero price, and the message changes to match.
        return new PreparedPlanCheckout(paymentId, kind, plan.AmountMinor > 0, false, customerId, planId, plan.AmountMinor, plan.Currency, description, customer.Email ?? string.Empty,
            plan.AmountMinor > 0 ? "Complete the payment to activate the plan." : "The plan is active.");
    }

    public async Task AttachHostedPaymentSessionAsync(long paymentId, BillingPaymentProvider provider, string providerSessionId, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        if (await c.ExecuteAsync("UPDATE payments SET provider = @provider, provider_session_id = @providerSessionId WHERE id = @paymentId", new { provider, providerSessionId, paymentId }) == 0)
            throw new KeyNotFoundException("The payment was not found.");
    }

    /// <summary>
    /// A successful notification for the payment's full amount marks it paid and starts a new current
    /// subscription and grant from its plan; anything else marks it failed. A paid payment stays paid.
    /// </summary>
    public async Task ApplyPaymentNotificationAsync(CommercePaymentNotification notification, CancellationToken cancellationToken = default)
    {
        using var c = Open();
        using var tx = c.BeginTransaction();
        // Dapper reads @PaymentId from the notification.
        var payment = await c.QuerySingleOrDefaultAsync("SELECT * FROM payments WHERE id = @PaymentId", notification, tx) ?? throw new KeyNotFoundException("The payment was not found.");
        // A payment that already succeeded returns without writing, so repeated or late
        // notifications can't change it.
        if ((BillingPaymentStatus)(long)payment.status == BillingPaymentStatus.Succeeded) return;
        var now = DateTime.UtcNow;
        var values = new { notification.PaymentId, notification.ProviderPaymentId, notification.ProviderEventId, now };
        // A payment counts as paid only when IsSuccessful is true. A missing amount or currency
        // doesn't block it, but a given amount must equal the stored amount and a given currency
        // must match ignoring case. Example: stored 1999 "EUR" with notification 1999 "eur" is
        // paid; 1500 is not.
        var paid = notification.IsSuccessful == true && (notification.AmountMinor is null || notification.AmountMinor == (long)payment.amount_minor)
            && (notification.Currency is null || string.Equals(notification.Currency, (string)payment.currency, StringComparison.OrdinalIgnoreCase));
        if (!paid)
        {
            // A failure stores status 2 and the reason, or a default message when none is given.
            // Because only a succeeded payment returns early, a failed payment can later be marked
            // paid.
            await c.ExecuteAsync("UPDATE payments SET status = 2, provider_event_id = @ProviderEventId, failure_reason = @reason WHERE id = @PaymentId",
                new { notification.ProviderEventId, reason = notification.FailureReason ?? "The payment was not completed.", notification.PaymentId }, tx);
            tx.Commit();
            return;
        }
        await c.ExecuteAsync("UPDATE payments SET status = 1, paid_utc = @now, provider_payment_id = @ProviderPaymentId, provider_event_id = @ProviderEventId WHERE id = @PaymentId", values, tx);
        var plan = await c.QuerySingleAsync<BillingPlan>("SELECT * FROM plans WHERE id = @id", new { id = (long)payment.plan_id }, tx);
        var customerId = (long)payment.customer_id;
        // Perpetual plans get no end. Monthly, quarterly and yearly plans add calendar months or
        // years to now. Custom adds CustomIntervalDays, so a missing value ends the period at now.
        // Any other interval uses FixedTermDays when positive, and otherwise has no end.
        DateTime? ends = plan.TermType == BillingTermType.Perpetual ? null : plan.Interval switch
        {
            BillingInterval.Monthly => now.AddMonths(1),
            BillingInterval.Quarterly => now.AddMonths(3),
            BillingInterval.Yearly => now.AddYears(1),
            BillingInterval.Custom => now.AddDays(plan.CustomIntervalDays ?? 0),
            _ => plan.FixedTermDays is > 0 ? now.AddDays(plan.FixedTermDays.Value) : null
        };
        // The current subscription is demoted before the insert, so the new one is the only
        // current subscription.
        await SupersedeCurrentAsync(c, tx, customerId, plan.ProductId);
        // The provider session id becomes the subscription's external key, and the enrollment
        // source is online payment.
        var subscriptionId = await c.ExecuteScalarAsync<long>(@"INSERT INTO subscriptions (customer_id, product_id, plan_id, external_key, status, enrollment_source, starts_utc, current_period_start_utc, current_period_end_utc, created_utc)
            VALUES (@customerId, @ProductId, @Id, @key, @status, @source, @now, @now, @ends, @now) RETURNING id",
            new { customerId, plan.ProductId, plan.Id, key = notification.ProviderSessionId, status = BillingSubscriptionStatus.Active, source = BillingEnrollmentSource.OnlinePayment, now, ends }, tx);
        // The grant runs from now to the same end, with no grace period.
        await InsertGrantFromPlanAsync(c, tx, customerId, plan, subscriptionId, EntitlementGrantSource.PaidSubscription, EntitlementGrantStatus.Active, now, ends, null, "payment");
        tx.Commit();
    }

    // ---- shared helpers -----------------------------------------------------------------------

    private sealed record PolicyRow(string Code, string? Name, EntitlementPolicyType PolicyType, decimal? NumericValue, bool IsUnlimited, bool IsEnabled, EntitlementMergeStrategy MergeStrategy,
        EntitlementOverageBehavior OverageBehavior, EntitlementWindowType WindowType, int? RollingWindowSeconds, string? TextValue, string? MetadataJson,
        EntitlementScopeType AssignmentScope = EntitlementScopeType.Organization, bool AssignmentRequired = false, bool SupportsOffline = false);

    /// <summary>
    /// Grant-request entitlements carry no display name and keep the defaults for assignment scope,
    /// assignment required and offline support. These matter only when a new definition is created.
    /// </summary>
    private static PolicyRow Policy(GrantEntitlementRequest item) => new(item.EntitlementCode, null, item.PolicyType, item.NumericValue, item.IsUnlimited, item.IsEnabled, item.MergeStrategy,
        item.OverageBehavior, item.WindowType, item.RollingWindowSeconds, item.TextValue, item.MetadataJson);

    /// <summary>
    /// Seed entitlements carry a name and assignment settings but no text value or metadata.
    /// </summary>
    private static PolicyRow Policy(EntitlementPolicySeed item) => new(item.EntitlementCode, item.EntitlementName, item.PolicyType, item.NumericValue, item.IsUnlimited, item.IsEnabled, item.MergeStrategy,
        item.OverageBehavior, item.WindowType, item.RollingWindowSeconds, null, null, item.AssignmentScope, item.AssignmentRequired, item.SupportsOffline);

    /// <summary>Writes policy values for a plan or grant; an unknown entitlement code becomes a new definition of the product.</summary>
    private static async Task InsertPoliciesAsync(SqliteConnection c, IDbTransaction tx, long productId, string ownerColumn, long ownerId, IEnumerable<PolicyRow> policies)
    {
        // Each entry first resolves or creates its definition, then inserts a value owned by
        // ownerColumn. Callers pass "grant_id" or "plan_id", which is interpolated into the SQL.
        foreach (var policy in policies)
        {
            // Upserts on (product, code). A new code creates an active definition whose value type
            // is Boolean for FeatureFlag policies and Number otherwise. An existing definition
            // only has its name updated, and only when a name is given.
            var definitionId = await c.ExecuteScalarAsync<long>(@"INSERT INTO entitlement_definitions (product_id, code, name, value_type, default_policy_type, default_merge_strategy,
                assignment_scope, assignment_required, supports_offline, is_active)
                VALUES (@productId, @Code, COALESCE(@Name, @Code), @valueType, @PolicyType, @MergeStrategy, @AssignmentScope, @required, @offline, 1)
                ON CONFLICT (product_id, code) DO UPDATE SET name = COALESCE(@Name, name) RETURNING id",
                new { productId, policy.Code, policy.Name, valueType = policy.PolicyType == EntitlementPolicyType.FeatureFlag ? EntitlementValueType.Boolean : EntitlementValueType.Number,
                    policy.PolicyType, policy.MergeStrategy, policy.AssignmentScope, required = policy.AssignmentRequired ? 1 : 0, offline = policy.SupportsOffline ? 1 : 0 }, tx);
            // Writes one value row per entry with booleans stored as 1 or 0; priority is not set
            // here.
            await c.ExecuteAsync($@"INSERT INTO policy_values ({ownerColumn}, entitlement_definition_id, policy_type, merge_strategy, numeric_value, is_unlimited, is_enabled, overage_behavior,
                window_type, rolling_window_seconds, text_value, metadata_json)
                VALUES (@ownerId, @definitionId, @PolicyType, @MergeStrategy, @NumericValue, @unlimited, @enabled, @OverageBehavior, @WindowType, @RollingWindowSeconds, @TextValue, @MetadataJson)",
                new { ownerId, definitionId, policy.PolicyType, policy.MergeStrategy, policy.NumericValue, unlimited = policy.IsUnlimited ? 1 : 0, enabled = policy.IsEnabled ? 1 : 0,
                    policy.OverageBehavior, policy.WindowType, policy.RollingWindowSeconds, policy.TextValue, policy.MetadataJson }, tx);
        }
    }

    /// <summary>A grant from a plan carries copies of the plan's policies; a plan without policies grants the full product.</summary>
    private static async Task<long> InsertGrantFromPlanAsync(SqliteConnection c, IDbTransaction tx, long customerId, BillingPlan plan, long? subscriptionId, EntitlementGrantSource source,
        EntitlementGrantStatus status, DateTime startsUtc, DateTime? endsUtc, DateTime? graceEndsUtc, string issuedBy)
    {
        // Counted before the grant is inserted: a plan with no values gives a full-product grant.
        var policyCount = await c.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM policy_values WHERE plan_id = @Id", plan, tx);
        var grantId = await c.ExecuteScalarAsync<long>(@"INSERT INTO grants (customer_id, product_id, plan_id, subscription_id, source, status, starts_utc, ends_utc, grace_ends_utc, is_full_product_grant, issued_by, created_utc)
            VALUES (@customerId, @ProductId, @Id, @subscriptionId, @source, @status, @startsUtc, @endsUtc, @graceEndsUtc, @full, @issuedBy, @now) RETURNING id",
            new { customerId, plan.ProductId, plan.Id, subscriptionId, source, status, startsUtc, endsUtc, graceEndsUtc, full = policyCount == 0 ? 1 : 0, issuedBy, now = DateTime.UtcNow }, tx);
        // Copies every plan value, priority included, into rows owned by the new grant, so later
        // plan edits don't reach grants already issued.
        await c.ExecuteAsync(@"INSERT INTO policy_values (grant_id, entitlement_definition_id, priority, policy_type, merge_strategy, numeric_value, is_unlimited, is_enabled, overage_behavior,
            window_type, rolling_window_seconds, text_value, metadata_json)
            SELECT @grantId, entitlement_definition_id, priority, policy_type, merge_strategy, numeric_value, is_unlimited, is_enabled, overage_behavior,
            window_type, rolling_window_seconds, text_value, metadata_json FROM policy_values WHERE plan_id = @Id", new { grantId, plan.Id }, tx);
        return grantId;
    }

    private static async Task SupersedeCurrentAsync(SqliteConnection c, IDbTransaction tx, long customerId, long productId)
    {
        // Grants are demoted first because they find their subscriptions through is_current = 1;
        // demoting the subscriptions first would leave their grants untouched. Only grants with
        // stored status 0 or 1 change.
        await c.ExecuteAsync(@"UPDATE grants SET status = @grant WHERE status IN (0, 1) AND subscription_id IN (SELECT id FROM subscriptions WHERE customer_id = @customerId AND product_id = @productId AND is_current = 1);
            UPDATE subscriptions SET is_current = 0, status = @subscription WHERE customer_id = @customerId AND product_id = @productId AND is_current = 1",
            new { customerId, productId, grant = EntitlementGrantStatus.Superseded, subscription = BillingSubscriptionStatus.Superseded }, tx);
    }

    /// <summary>
    /// Cancelled and Expired both map to Expired, and any status not listed maps to Active.
    /// </summary>
    private static EntitlementGrantStatus GrantStatusOf(BillingSubscriptionStatus status) => status switch
    {
        BillingSubscriptionStatus.Pending => EntitlementGrantStatus.Pending,
        BillingSubscriptionStatus.Suspended => EntitlementGrantStatus.Suspended,
        BillingSubscriptionStatus.Cancelled or BillingSubscriptionStatus.Expired => EntitlementGrantStatus.Expired,
        BillingSubscriptionStatus.Superseded => EntitlementGrantStatus.Superseded,
        _ => EntitlementGrantStatus.Active
    };

    /// <summary>
    /// Upserts by trimmed key. An existing customer gets the new name, keeps its e-mail when none
    /// is given, and keeps its is_active value.
    /// </summary>
    private static Task<long> UpsertCustomerAsync(SqliteConnection c, IDbTransaction tx, string key, string name, string? email) =>
        c.ExecuteScalarAsync<long>(@"INSERT INTO customers (external_key, name, email, is_active, created_utc) VALUES (@key, @name, @email, 1, @now)
            ON CONFLICT (external_key) DO UPDATE SET name = excluded.name, email = COALESCE(excluded.email, email) RETURNING id",
            new { key = key.Trim(), name = name.Trim(), email, now = DateTime.UtcNow }, tx);

    /// <summary>
    /// New products are stored active with kind 0; an existing code only has its name updated.
    /// </summary>
    private static Task<long> UpsertProductAsync(SqliteConnection c, IDbTransaction tx, string code, string name) =>
        c.ExecuteScalarAsync<long>(@"INSERT INTO products (code, name, product_kind, is_active, created_utc) VALUES (@code, @name, 0, 1, @now)
            ON CONFLICT (code) DO UPDATE SET name = excluded.name RETURNING id", new { code = code.Trim(), name = name.Trim(), now = DateTime.UtcNow }, tx);

    private static async Task<long> UpsertCatalogPlanAsync(SqliteConnection c, IDbTransaction tx, long productId, PlanCatalogUpsertRequest request)
    {
        // Upserts on (product, code) and updates every listed catalogue field from the request.
        // Trial, offline lease and term-day fields are not in the column list.
        var planId = await c.ExecuteScalarAsync<long>(@"INSERT INTO plans (product_id, code, name, description, term_type, interval, currency, amount_minor, is_active, is_public, sort_order, provider_product_id, provider_price_id)
            VALUES (@productId, @PlanCode, @PlanName, @PlanDescription, @PlanTermType, @PlanInterval, @PlanCurrency, @PlanAmountMinor, @PlanIsActive, @PlanIsPublic, @PlanSortOrder, @ProviderProductId, @ProviderPriceId)
            ON CONFLICT (product_id, code) DO UPDATE SET name = excluded.name, description = excluded.description, term_type = excluded.term_type, interval = excluded.interval,
            currency = excluded.currency, amount_minor = excluded.amount_minor, is_active = excluded.is_active, is_public = excluded.is_public, sort_order = excluded.sort_order,
            provider_product_id = excluded.provider_product_id, provider_price_id = excluded.provider_price_id RETURNING id",
            new { productId, request.PlanCode, request.PlanName, request.PlanDescription, request.PlanTermType, request.PlanInterval, request.PlanCurrency, request.PlanAmountMinor,
                request.PlanIsActive, request.PlanIsPublic, request.PlanSortOrder, request.ProviderProductId, request.ProviderPriceId }, tx);
        // The plan's values are replaced by the request's entitlements in the caller's
        // transaction.
        await c.ExecuteAsync("DELETE FROM policy_values WHERE plan_id = @planId", new { planId }, tx);
        await InsertPoliciesAsync(c, tx, productId, "plan_id", planId, request.Entitlements.Select(Policy));
        return planId;
    }

    /// <summary>
    /// A null actor is stored as an empty string. The row shares the caller's transaction, so it
    /// commits or rolls back with the change it records.
    /// </summary>
    private static Task AuditAsync(SqliteConnection c, IDbTransaction tx, string? actor, string action, string subject, string? reason) =>
        c.ExecuteAsync("INSERT INTO audit_events (actor, action, subject, reason, occurred_utc) VALUES (@actor, @action, @subject, @reason, @now)",
            new { actor = actor ?? string.Empty, action, subject, reason, now = DateTime.UtcNow }, tx);

    /// <summary>
    /// Reads a LicenseSelect row; integer columns arrive as long and are cast from there.
    /// </summary>
    private static CustomerLicenseItem LicenseItem(dynamic row) => new((long)row.id, (long)row.customer_id, (string)row.customer_name, (long)row.product_id, (string)row.product_code,
        (string)row.product_name, (long?)row.plan_id, (string)row.plan_name, (EntitlementGrantSource)(long)row.source, (EntitlementGrantStatus)(long)row.status, Utc(row.starts_utc),
        UtcOrNull(row.ends_utc), (int)(long)row.active_device_count, (long)row.is_full_product_grant == 1);

    /// <summary>
    /// Reads a DeviceSelect row; last_seen_utc may be null.
    /// </summary>
    private static CustomerDeviceItem DeviceItem(dynamic row) => new((long)row.assignment_id, (long)row.grant_id, (long)row.device_id, (long)row.customer_id, (string)row.customer_name,
        (string)row.product_name, (string)row.device_key, (string)row.display_name, (string)row.platform, UtcOrNull(row.last_seen_utc));

    /// <summary>
    /// Convert.ToDecimal with invariant culture accepts whichever numeric type numeric_value
    /// arrives as; null stays null.
    /// </summary>
    private static LicensePolicyAdministrationItem PolicyItem(dynamic row) => new((long)row.id, (string)row.code, (string)row.name, (EntitlementPolicyType)(long)row.policy_type,
        row.numeric_value is null ? (decimal?)null : Convert.ToDecimal(row.numeric_value, CultureInfo.InvariantCulture), (long)row.is_unlimited == 1, (long)row.is_enabled == 1,
        (EntitlementMergeStrategy)(long)row.merge_strategy, (EntitlementOverageBehavior)(long)row.overage_behavior, (EntitlementWindowType)(long)row.window_type,
        row.rolling_window_seconds is null ? (int?)null : (int)(long)row.rolling_window_seconds, (string)row.text_value);

    /// <summary>
    /// Accepts a DateTime or stored text, parsing text with invariant culture. SpecifyKind only
    /// relabels the value and doesn't shift it, so stored times must already be UTC.
    /// </summary>
    private static DateTime Utc(object value) => DateTime.SpecifyKind(value is DateTime time ? time : DateTime.Parse((string)value, CultureInfo.InvariantCulture), DateTimeKind.Utc);

    /// <summary>
    /// Null passes through as null; anything else goes through Utc.
    /// </summary>
    private static DateTime? UtcOrNull(object? value) => value is null ? null : Utc(value);

    /// <summary>Times are stored as UTC text; this gives them back with DateTimeKind.Utc.</summary>
    private sealed class UtcDateTimeHandler : SqlMapper.TypeHandler<DateTime>
    {
        /// <summary>
        /// Values are written unchanged and Microsoft.Data.Sqlite stores them as text.
        /// </summary>
        public override void SetValue(IDbDataParameter parameter, DateTime value) => parameter.Value = value;

        /// <summary>
        /// Every DateTime that Dapper reads for a typed result passes through Utc.
        /// </summary>
        public override DateTime Parse(object value) => Utc(value);
    }
}
