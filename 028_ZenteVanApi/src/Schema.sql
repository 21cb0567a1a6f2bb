-- ZenteVan store (SQLite). Created on first start; every statement may run again safely.
-- Flags are 0/1 integers, enums their numeric values, times UTC text as Microsoft.Data.Sqlite writes them.
CREATE TABLE IF NOT EXISTS products (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    code TEXT NOT NULL UNIQUE COLLATE NOCASE,
    name TEXT NOT NULL,
    description TEXT NULL,
    product_kind INTEGER NOT NULL DEFAULT 0,
    catalog_application_id INTEGER NULL,
    is_active INTEGER NOT NULL DEFAULT 1,
    updated_by TEXT NULL,
    created_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS entitlement_definitions (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    product_id INTEGER NOT NULL REFERENCES products(id),
    code TEXT NOT NULL COLLATE NOCASE,
    name TEXT NOT NULL,
    description TEXT NULL,
    value_type INTEGER NOT NULL DEFAULT 0,
    default_policy_type INTEGER NOT NULL DEFAULT 0,
    default_merge_strategy INTEGER NOT NULL DEFAULT 5,
    assignment_scope INTEGER NOT NULL DEFAULT 0,
    assignment_required INTEGER NOT NULL DEFAULT 0,
    supports_offline INTEGER NOT NULL DEFAULT 0,
    is_active INTEGER NOT NULL DEFAULT 1,
    updated_by TEXT NULL,
    UNIQUE (product_id, code)
);
CREATE TABLE IF NOT EXISTS plans (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    product_id INTEGER NOT NULL REFERENCES products(id),
    code TEXT NOT NULL COLLATE NOCASE,
    name TEXT NOT NULL,
    description TEXT NULL,
    term_type INTEGER NOT NULL DEFAULT 0,
    interval INTEGER NOT NULL DEFAULT 0,
    custom_interval_days INTEGER NULL,
    fixed_term_days INTEGER NULL,
    trial_days INTEGER NULL,
    offline_lease_days INTEGER NULL,
    currency TEXT NOT NULL DEFAULT 'USD',
    amount_minor INTEGER NOT NULL DEFAULT 0,
    is_active INTEGER NOT NULL DEFAULT 1,
    is_public INTEGER NOT NULL DEFAULT 0,
    sort_order INTEGER NOT NULL DEFAULT 0,
    provider_product_id TEXT NULL,
    provider_price_id TEXT NULL,
    updated_by TEXT NULL,
    UNIQUE (product_id, code)
);
-- Policy values: owned by a plan (copied into each grant made from it) or by a grant.
CREATE TABLE IF NOT EXISTS policy_values (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    plan_id INTEGER NULL REFERENCES plans(id),
    grant_id INTEGER NULL REFERENCES grants(id),
    entitlement_definition_id INTEGER NOT NULL REFERENCES entitlement_definitions(id),
    priority INTEGER NOT NULL DEFAULT 0,
    policy_type INTEGER NOT NULL,
    merge_strategy INTEGER NOT NULL,
    numeric_value NUMERIC NULL,
    is_unlimited INTEGER NOT NULL DEFAULT 0,
    is_enabled INTEGER NOT NULL DEFAULT 1,
    overage_behavior INTEGER NOT NULL DEFAULT 0,
    window_type INTEGER NOT NULL DEFAULT 0,
    rolling_window_seconds INTEGER NULL,
    text_value TEXT NULL,
    metadata_json TEXT NULL
);
CREATE TABLE IF NOT EXISTS customers (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    external_key TEXT NOT NULL UNIQUE COLLATE NOCASE,
    name TEXT NOT NULL,
    email TEXT NULL,
    is_active INTEGER NOT NULL DEFAULT 1,
    created_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS users (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    user_key TEXT NOT NULL UNIQUE,
    user_name TEXT NOT NULL,
    normalized_sign_in TEXT NOT NULL UNIQUE,
    display_name TEXT NOT NULL,
    email TEXT NULL,
    password_hash TEXT NOT NULL DEFAULT '',
    is_active INTEGER NOT NULL DEFAULT 1,
    is_super_admin INTEGER NOT NULL DEFAULT 0,
    failed_sign_in_count INTEGER NOT NULL DEFAULT 0,
    lockout_end_utc TEXT NULL,
    last_sign_in_utc TEXT NULL,
    email_verified_utc TEXT NULL,
    verification_token_hash TEXT NULL,
    verification_expires_utc TEXT NULL,
    created_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS memberships (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    user_id INTEGER NOT NULL REFERENCES users(id),
    role INTEGER NOT NULL DEFAULT 2,
    is_active INTEGER NOT NULL DEFAULT 1,
    UNIQUE (customer_id, user_id)
);
CREATE TABLE IF NOT EXISTS sessions (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    user_id INTEGER NOT NULL REFERENCES users(id),
    client_kind INTEGER NOT NULL,
    token_hash TEXT NOT NULL UNIQUE,
    created_utc TEXT NOT NULL,
    expires_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS subscriptions (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    product_id INTEGER NOT NULL REFERENCES products(id),
    plan_id INTEGER NOT NULL REFERENCES plans(id),
    scheduled_plan_id INTEGER NULL,
    external_key TEXT NULL,
    status INTEGER NOT NULL,
    enrollment_source INTEGER NOT NULL DEFAULT 0,
    starts_utc TEXT NOT NULL,
    current_period_start_utc TEXT NULL,
    current_period_end_utc TEXT NULL,
    grace_ends_utc TEXT NULL,
    cancel_at_period_end INTEGER NOT NULL DEFAULT 0,
    is_current INTEGER NOT NULL DEFAULT 1,
    created_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS grants (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    product_id INTEGER NOT NULL REFERENCES products(id),
    plan_id INTEGER NULL REFERENCES plans(id),
    subscription_id INTEGER NULL REFERENCES subscriptions(id),
    source INTEGER NOT NULL,
    status INTEGER NOT NULL,
    scope_type INTEGER NOT NULL DEFAULT 0,
    principal_key TEXT NULL,
    principal_name TEXT NULL,
    reason TEXT NULL,
    starts_utc TEXT NOT NULL,
    ends_utc TEXT NULL,
    grace_ends_utc TEXT NULL,
    is_full_product_grant INTEGER NOT NULL DEFAULT 0,
    is_administrator_override INTEGER NOT NULL DEFAULT 0,
    issued_by TEXT NOT NULL DEFAULT '',
    created_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS devices (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    device_key TEXT NOT NULL COLLATE NOCASE,
    display_name TEXT NOT NULL DEFAULT '',
    platform TEXT NOT NULL DEFAULT '',
    first_registered_utc TEXT NOT NULL,
    last_seen_utc TEXT NULL,
    UNIQUE (customer_id, device_key)
);
CREATE TABLE IF NOT EXISTS assignments (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    grant_id INTEGER NOT NULL REFERENCES grants(id),
    device_id INTEGER NULL REFERENCES devices(id),
    scope_type INTEGER NOT NULL,
    external_key TEXT NOT NULL COLLATE NOCASE,
    display_name TEXT NULL,
    status INTEGER NOT NULL DEFAULT 0,
    created_utc TEXT NOT NULL,
    released_utc TEXT NULL,
    released_by TEXT NULL
);
CREATE TABLE IF NOT EXISTS trials (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    user_id INTEGER NOT NULL REFERENCES users(id),
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    product_id INTEGER NOT NULL REFERENCES products(id),
    device_key TEXT NOT NULL COLLATE NOCASE,
    grant_id INTEGER NOT NULL REFERENCES grants(id),
    status INTEGER NOT NULL DEFAULT 0,
    starts_utc TEXT NOT NULL,
    ends_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS reservations (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    reservation_key TEXT NOT NULL UNIQUE,
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    product_id INTEGER NOT NULL REFERENCES products(id),
    entitlement_definition_id INTEGER NOT NULL REFERENCES entitlement_definitions(id),
    reserved_quantity NUMERIC NOT NULL,
    committed_quantity NUMERIC NOT NULL DEFAULT 0,
    status INTEGER NOT NULL DEFAULT 0,
    window_starts_utc TEXT NOT NULL,
    window_ends_utc TEXT NOT NULL,
    expires_utc TEXT NOT NULL,
    idempotency_key TEXT NOT NULL,
    decision_json TEXT NOT NULL,
    context_json TEXT NOT NULL,
    created_utc TEXT NOT NULL,
    completed_utc TEXT NULL,
    UNIQUE (customer_id, product_id, idempotency_key)
);
CREATE TABLE IF NOT EXISTS usage_events (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    idempotency_key TEXT NOT NULL UNIQUE,
    customer_id INTEGER NOT NULL,
    product_id INTEGER NOT NULL,
    entitlement_definition_id INTEGER NOT NULL,
    reservation_id INTEGER NULL,
    quantity NUMERIC NOT NULL,
    subject_key TEXT NULL,
    resource_key TEXT NULL,
    metadata_json TEXT NULL,
    occurred_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS leases (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    lease_id TEXT NOT NULL UNIQUE,
    customer_key TEXT NOT NULL,
    product_code TEXT NOT NULL,
    binding INTEGER NOT NULL,
    binding_key TEXT NOT NULL,
    device_key TEXT NULL,
    key_id TEXT NOT NULL,
    issued_utc TEXT NOT NULL,
    expires_utc TEXT NOT NULL,
    payload_hash TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS payments (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    customer_id INTEGER NOT NULL REFERENCES customers(id),
    plan_id INTEGER NOT NULL REFERENCES plans(id),
    kind INTEGER NOT NULL,
    provider INTEGER NOT NULL DEFAULT 0,
    status INTEGER NOT NULL DEFAULT 0,
    currency TEXT NOT NULL,
    amount_minor INTEGER NOT NULL,
    provider_session_id TEXT NULL,
    provider_payment_id TEXT NULL,
    provider_event_id TEXT NULL,
    failure_reason TEXT NULL,
    paid_utc TEXT NULL,
    created_by TEXT NOT NULL,
    created_utc TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS audit_events (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    actor TEXT NOT NULL,
    action TEXT NOT NULL,
    subject TEXT NOT NULL,
    reason TEXT NULL,
    occurred_utc TEXT NOT NULL
);
