-- RulesStudio database: rule sets, folders, rules, overrides, test cases and their runs,
-- users, roles and rights, the event log and the system status.
-- Loaded by db/setup.sh into an empty database.

CREATE TABLE rule_sets (
    id          varchar(40)  PRIMARY KEY,
    name        varchar(100) NOT NULL UNIQUE,
    description text         NOT NULL DEFAULT '',
    protected   boolean      NOT NULL DEFAULT false,
    created     timestamp    NOT NULL DEFAULT now(),
    modified    timestamp    NOT NULL DEFAULT now()
);

-- A rule set's root folder has the rule set's id as its own id and no parent.
CREATE TABLE folders (
    id          varchar(40)  PRIMARY KEY,
    rule_set_id varchar(40)  NOT NULL REFERENCES rule_sets(id) ON DELETE CASCADE,
    parent_id   varchar(40),
    name        varchar(100) NOT NULL,
    description text         NOT NULL DEFAULT '',
    data_type   varchar(1)   NOT NULL DEFAULT 'R',
    removed     boolean      NOT NULL DEFAULT false,
    version     integer      NOT NULL DEFAULT 1,
    created     timestamp    NOT NULL DEFAULT now(),
    modified    timestamp    NOT NULL DEFAULT now()
);

CREATE TABLE rules (
    id          varchar(40)  PRIMARY KEY,
    rule_set_id varchar(40)  NOT NULL REFERENCES rule_sets(id) ON DELETE CASCADE,
    folder_id   varchar(40)  NOT NULL,
    name        varchar(100) NOT NULL,
    description text         NOT NULL DEFAULT '',
    data_type   varchar(1)   NOT NULL DEFAULT 'R',
    script      text         NOT NULL DEFAULT '',
    removed     boolean      NOT NULL DEFAULT false,
    version     integer      NOT NULL DEFAULT 1,
    created     timestamp    NOT NULL DEFAULT now(),
    modified    timestamp    NOT NULL DEFAULT now()
);

-- requester_id may override target_id (either id is a rule or a folder).
CREATE TABLE overrides (
    requester_id varchar(40) NOT NULL,
    target_id    varchar(40) NOT NULL,
    PRIMARY KEY (requester_id, target_id)
);

CREATE TABLE test_cases (
    id          varchar(40)  PRIMARY KEY,
    rule_id     varchar(40)  NOT NULL REFERENCES rules(id) ON DELETE CASCADE,
    name        varchar(100) NOT NULL,
    description text         NOT NULL DEFAULT '',
    variables   text         NOT NULL DEFAULT '',
    created     timestamp    NOT NULL DEFAULT now(),
    modified    timestamp    NOT NULL DEFAULT now()
);

CREATE TABLE test_runs (
    id           serial       PRIMARY KEY,
    rule_id      varchar(40)  NOT NULL REFERENCES rules(id) ON DELETE CASCADE,
    test_case_id varchar(40)  NOT NULL REFERENCES test_cases(id) ON DELETE CASCADE,
    started      timestamp    NOT NULL,
    finished     timestamp    NOT NULL,
    variables    text         NOT NULL DEFAULT '',
    notes        text         NOT NULL DEFAULT '',
    rule_version integer      NOT NULL DEFAULT 1
);

CREATE TABLE rights (
    name        varchar(100) PRIMARY KEY,
    description text         NOT NULL DEFAULT '',
    core        boolean      NOT NULL DEFAULT false
);

CREATE TABLE roles (
    name        varchar(100) PRIMARY KEY,
    description text         NOT NULL DEFAULT '',
    core        boolean      NOT NULL DEFAULT false
);

CREATE TABLE role_rights (
    role_name  varchar(100) NOT NULL REFERENCES roles(name) ON DELETE CASCADE,
    right_name varchar(100) NOT NULL REFERENCES rights(name) ON DELETE CASCADE,
    PRIMARY KEY (role_name, right_name)
);

-- password holds the SHA-256 of the password, as lower-case hex.
CREATE TABLE users (
    name                    varchar(100) PRIMARY KEY,
    password                varchar(64)  NOT NULL DEFAULT '',
    description             text         NOT NULL DEFAULT '',
    can_change_password     boolean      NOT NULL DEFAULT true,
    need_to_change_password boolean      NOT NULL DEFAULT false,
    windows_account         boolean      NOT NULL DEFAULT false,
    removed                 boolean      NOT NULL DEFAULT false,
    created                 timestamp    NOT NULL DEFAULT now(),
    modified                timestamp    NOT NULL DEFAULT now()
);

CREATE TABLE user_roles (
    user_name varchar(100) NOT NULL REFERENCES users(name) ON DELETE CASCADE,
    role_name varchar(100) NOT NULL REFERENCES roles(name) ON DELETE CASCADE,
    PRIMARY KEY (user_name, role_name)
);

CREATE TABLE user_rights (
    user_name  varchar(100) NOT NULL REFERENCES users(name) ON DELETE CASCADE,
    right_name varchar(100) NOT NULL REFERENCES rights(name) ON DELETE CASCADE,
    PRIMARY KEY (user_name, right_name)
);

CREATE TABLE user_rule_sets (
    user_name   varchar(100) NOT NULL REFERENCES users(name) ON DELETE CASCADE,
    rule_set_id varchar(40)  NOT NULL REFERENCES rule_sets(id) ON DELETE CASCADE,
    PRIMARY KEY (user_name, rule_set_id)
);

CREATE TABLE event_log (
    id         serial       PRIMARY KEY,
    created    timestamp    NOT NULL DEFAULT now(),
    event_type varchar(40)  NOT NULL,
    event_text text         NOT NULL DEFAULT '',
    user_name  varchar(100) NOT NULL DEFAULT ''
);

CREATE TABLE system_status (
    status   varchar(40) PRIMARY KEY,
    modified timestamp   NOT NULL DEFAULT now()
);

-- Seed: every right the program names, an administrator role holding them all,
-- user admin / admin, one rule set with its root folder.
INSERT INTO rights (name, description, core) VALUES
    ('login_to_rules_studio', 'Log in to the studio', true),
    ('view_rules', 'View rules', true),
    ('create_rules', 'Create rules and folders', true),
    ('modify_rules', 'Modify rules and folders', true),
    ('create_test_cases', 'Create test cases', true),
    ('modify_test_cases', 'Modify test cases', true),
    ('remove_test_cases', 'Remove test cases', true),
    ('restore_test_cases', 'Restore test cases', true),
    ('run_test_cases', 'Run test cases', true),
    ('view_test_case_history_log', 'View the test case history log', true),
    ('manage_rules', 'Manage rule sets', true),
    ('create_rulesets', 'Create rule sets', true),
    ('purge_rules', 'Purge removed rules', true),
    ('purge_folders', 'Purge removed folders', true),
    ('manage_configuration', 'Manage the configuration and view the event log', true),
    ('create_user_profiles', 'Create users', true),
    ('modify_user_profiles', 'Modify users', true),
    ('remove_user_profiles', 'Remove users', true),
    ('restore_user_profiles', 'Restore users', true),
    ('reset_user_password', 'Reset a user''s password', true),
    ('create_roles', 'Create roles', true),
    ('remove_roles', 'Remove roles', true),
    ('create_rights', 'Create rights', true),
    ('remove_rights', 'Remove rights', true);

INSERT INTO roles (name, description, core) VALUES ('administrator', 'Holds every right', true);
INSERT INTO role_rights (role_name, right_name) SELECT 'administrator', name FROM rights;

INSERT INTO users (name, password, description) VALUES
    ('admin', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', 'Administrator');
INSERT INTO user_roles (user_name, role_name) VALUES ('admin', 'administrator');

INSERT INTO rule_sets (id, name, description) VALUES
    ('7D0B5C1E-3F4A-4C2B-9E61-0A8D2F6B1C01', 'Default', 'Default rule set');
INSERT INTO folders (id, rule_set_id, parent_id, name, description) VALUES
    ('7D0B5C1E-3F4A-4C2B-9E61-0A8D2F6B1C01', '7D0B5C1E-3F4A-4C2B-9E61-0A8D2F6B1C01', NULL, 'Default', 'Default rule set');
INSERT INTO user_rule_sets (user_name, rule_set_id) VALUES ('admin', '7D0B5C1E-3F4A-4C2B-9E61-0A8D2F6B1C01');
